/*
 * Holds one set of document metadata values as plain get/set properties with no checks, so
 * whatever is assigned is returned unchanged. Most values are text. The revision number and the
 * total edit time are decimals, and the creation, modification and last-printed dates are kept as
 * strings. Nothing in the class reads one property from another, so the properties can be set in
 * any order.
 */
using Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using MetaCleanForOutlook.Utils;
using System.Management;

namespace MetaCleanForOutlook
{
    /// <summary>
    /// Until a value is assigned, each string property returns null and each decimal property
    /// returns 0, as the fields have no initial values.
    /// </summary>
    public class PlantillaMetadatos
    {
        private string _title;

        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _subject;

        public string subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        private string _author;

        public string author
        {
            get { return _author; }
            set { _author = value; }
        }

        private string _keywords;

        public string keywords
        {
            get { return _keywords; }
            set { _keywords = value; }
        }

        private string _creator;

        public string creator
        {
            get { return _creator; }
            set { _creator = value; }
        }

        private string _producer;

        public string producer
        {
            get { return _producer; }
            set { _producer = value; }
        }

        private string _category;
        public string category
        {
            get { return _category; }
            set { _category = value; }
        }

        private string _comments;
        public string comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        /// <summary>
        /// Kept as a decimal, so a revision number such as 3 is stored as 3 and not as text.
        /// </summary>
        private decimal _revNumber;
        public decimal revNumber
        {
            get { return _revNumber; }
            set { _revNumber = value; }
        }

        private string _status;
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _lastModifiedBy;
        public string lastModifiedBy
        {
            get { return _lastModifiedBy; }
            set { _lastModifiedBy = value; }
        }

        private string _contentType;
        public string contentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }

        private string _company;
        public string company
        {
            get { return _company; }
            set { _company = value; }
        }

        private string _template;
        public string template
        {
            get { return _template; }
            set { _template = value; }
        }

        private string _manager;
        public string manager
        {
            get { return _manager; }
            set { _manager = value; }
        }

        /// <summary>
        /// A decimal like revNumber; its unit is not set by this class.
        /// </summary>
        private decimal _editTotalTime;
        public decimal editTotalTime
        {
            get { return _editTotalTime; }
            set { _editTotalTime = value; }
        }

        private string _application;
        public string application
        {
            get { return _application; }
            set { _application = value; }
        }

        private string _lastPrintedBy;
        public string lastPrintedBy
        {
            get { return _lastPrintedBy; }
            set { _lastPrintedBy = value; }
        }

        /// <summary>
        /// Stored as text without parsing, so any date format given is returned exactly as it was
        /// set.
        /// </summary>
        private string _creationDate;
        public string creationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; }
        }

        private string _modificationDate;
        public string modificationDate
        {
            get { return _modificationDate; }
            set { _modificationDate = value; }
        }

        private string _lastPrintedDate;
        public string lastPrintedDate
        {
            get { return _lastPrintedDate; }
            set { _lastPrintedDate = value; }
        }

    }
}
