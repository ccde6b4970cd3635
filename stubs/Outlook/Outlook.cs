// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook): the members the add-in
// calls, compiled into the add-in as embedded interop types are. They behave as Outlook's do:
// 1-based Attachments, SaveAsFile, Delete, Add, and Send raising Application.ItemSend.
// OutlookHost (stubs/Outlook/OutlookHost) plays the rest of Outlook around them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }

    public enum OlAddressEntryUserType { olExchangeUserAddressEntry = 0, olExchangeRemoteUserAddressEntry = 5, olSmtpAddressEntry = 30 }

    public interface ItemEvents_10_Event { }

    public class Inspector { }

    public class Explorer { }

    public class ExchangeUser
    {
        public string PrimarySmtpAddress { get; set; }
    }

    public class PropertyAccessor
    {
        private readonly AddressEntry entry;

        public PropertyAccessor(AddressEntry entry) { this.entry = entry; }

        // Only PR_SMTP_ADDRESS is held by an SMTP address entry.
        public object GetProperty(string SchemaName)
        {
            if (SchemaName.EndsWith("/0x39FE001E", StringComparison.OrdinalIgnoreCase)) return entry.Address;
            throw new ArgumentException("The property " + SchemaName + " is unknown or cannot be found.");
        }
    }

    public class SmtpAddressEntry : AddressEntry
    {
        public SmtpAddressEntry(string address) { Address = address; }

        public string Address { get; set; }

        public ExchangeUser GetExchangeUser() { return null; }

        public OlAddressEntryUserType AddressEntryUserType { get { return OlAddressEntryUserType.olSmtpAddressEntry; } }

        public PropertyAccessor PropertyAccessor { get { return new PropertyAccessor(this); } }
    }

    public class Recipient
    {
        public Recipient(string address) { AddressEntry = new SmtpAddressEntry(address); }

        public AddressEntry AddressEntry { get; private set; }
    }

    /// <summary>The recipients resolved from the mail's To line, as Outlook resolves them.</summary>
    public class Recipients : IEnumerable
    {
        private readonly List<Recipient> items;

        public Recipients(string to)
        {
            items = (to ?? "").Split(';', ',').Select(s => s.Trim()).Where(s => s.Length > 0).Select(s => new Recipient(s)).ToList();
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Attachment
    {
        private readonly Attachments parent;
        private readonly byte[] content;

        internal Attachment(Attachments parent, string path)
        {
            this.parent = parent;
            content = File.ReadAllBytes(path);
            FileName = Path.GetFileName(path);
        }

        public string FileName { get; private set; }

        public int Size { get { return content.Length; } }

        public void SaveAsFile(string Path) { File.WriteAllBytes(Path, content); }

        public void Delete() { parent.Remove(this); }
    }

    /// <summary>A copy of each file is taken when it is added; items are numbered from 1.</summary>
    public class Attachments : IEnumerable
    {
        private readonly List<Attachment> items = new List<Attachment>();

        public int Count { get { return items.Count; } }

        public Attachment this[int index] { get { return items[index - 1]; } }

        public Attachment Add(object Source)
        {
            Attachment attachment = new Attachment(this, (string)Source);
            items.Add(attachment);
            return attachment;
        }

        internal void Remove(Attachment attachment) { items.Remove(attachment); }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class MailItem
    {
        private readonly Application application;
        private string htmlBody;

        internal MailItem(Application application)
        {
            this.application = application;
            SenderEmailAddress = application.SenderAddress;
            Attachments = new Attachments();
        }

        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        /// <summary>Setting the HTML body also sets the plain-text body, as Outlook does.</summary>
        public string HTMLBody
        {
            get { return htmlBody; }
            set { htmlBody = value; Body = Regex.Replace(Regex.Replace(value ?? "", "<(/p|/li|br ?/?)>", Environment.NewLine), "<[^>]*>", ""); }
        }

        public string SentOnBehalfOfName { get; set; }

        public string SenderEmailType { get { return "SMTP"; } }

        public string SenderEmailAddress { get; private set; }

        public AddressEntry Sender { get { return new SmtpAddressEntry(SenderEmailAddress); } }

        public Recipients Recipients { get { return new Recipients(To); } }

        public Attachments Attachments { get; private set; }

        public void Send() { application.Send(this); }
    }

    public class Application
    {
        /// <summary>Raised before a mail leaves; a handler that sets Cancel keeps it from being sent.</summary>
        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;

        /// <summary>Raised once a mail has been sent (folder it was delivered to) or stopped (null).</summary>
        public event Action<MailItem, string> ItemSent;

        public Application(string senderAddress, string outboxFolder)
        {
            SenderAddress = senderAddress;
            OutboxFolder = outboxFolder;
        }

        public string SenderAddress { get; private set; }

        public string OutboxFolder { get; private set; }

        public object CreateItem(OlItemType ItemType) { return new MailItem(this); }

        internal void Send(MailItem mail)
        {
            bool cancel = false;
            ItemSend?.Invoke(mail, ref cancel);
            string folder = null;
            if (!cancel)
            {
                Directory.CreateDirectory(OutboxFolder);
                folder = Path.Combine(OutboxFolder, (Directory.GetDirectories(OutboxFolder).Length + 1).ToString());
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "mail.txt"), "From: " + (mail.SentOnBehalfOfName ?? mail.SenderEmailAddress) + Environment.NewLine + "To: " + mail.To + Environment.NewLine + "Subject: " + mail.Subject + Environment.NewLine + Environment.NewLine + mail.Body);
                foreach (Attachment attachment in mail.Attachments) attachment.SaveAsFile(Path.Combine(folder, attachment.FileName));
            }
            ItemSent?.Invoke(mail, folder);
        }
    }
}

namespace Microsoft.Office.Core
{
    /// <summary>The ribbon that Office hands to a ribbon's load callback.</summary>
    public interface IRibbonUI { }
}
