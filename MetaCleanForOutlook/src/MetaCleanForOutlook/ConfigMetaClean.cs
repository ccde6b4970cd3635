/*
 * Shows and edits a key=value settings template that the add-in holds in
 * ThisAddIn.plantillaConfiguracion and stores in ThisAddIn.metadataTemplateConfigFile.
 * aplicaConfiguracionVentana copies the shared dictionary into the controls. rellenaDict reads the
 * controls back into a new dictionary, and SetCustomProperties writes that dictionary to disk and
 * replaces the shared one, so the file and the in-memory copy change together.
 * saveMetadataTemplate merges an XML template into the same dictionary, and getCustomProperties
 * and getConfigProperties parse key=value files into dictionaries. labelComprar_Click either opens
 * the BuyForm dialog for trial licences or runs MetaCleanMail.exe with -updateMetaClean through
 * actualizaMetaClean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml;

namespace MetaCleanForOutlook
{
    public partial class ConfigMetaClean : Form
    {
        /// <summary>
        /// Matches the signature of the event handlers, so a handler called off the UI thread can
        /// queue itself, or another handler, onto the UI thread through Control.Invoke.
        /// </summary>
        private delegate void LlamarFuncionDelegada(object sender, EventArgs e);
        /// <summary>
        /// Holds the ID shown in the BuyForm dialog. An empty string means it has not been loaded
        /// yet, so labelComprar_Click calls cargaMetaCleanID only until it returns something
        /// non-empty, and reuses the cached value after that.
        /// </summary>
        String MetaCleanID = "";

        // Configuration Params + Metadata params:
        private readonly string[] configAndMetaTagsArray = {
                "title", "subject", "author", "keywords", "creator", "producer", "category", "comments",
                "status", "lastModifiedBy", "contentType", "company", "template", "manager", "application",
                "lastPrintedBy", "creationDate", "modificationDate", "lastPrintedDate",
                "revisionNumber", "editionTotalTime", "MetaCleanPower", "fileType-PDF","fileType-MO",
                "fileType-OO","fileType-MM", "fileType-ZIP", "removeAllMetadata", "fileType-PDFSigned", "excluded-Domains", "keyWordsAlert",
                "debugMode", "metadataTemplateDashBoardSHA256"};

        /// <summary>
        /// Builds the controls, then fixes the window chrome so the title bar offers no maximise,
        /// minimise or system-menu buttons and the border can't be dragged. The BuyForm instance is
        /// created once here and shared by every later labelComprar_Click.
        /// </summary>
        public ConfigMetaClean()
        {
            // Must run first: the assignments below change form properties that
            // InitializeComponent sets from resources, and the later assignment is the one that
            // takes effect.
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ControlBox = false;
            // Created eagerly so labelComprar_Click can read the ID and call ShowDialog without a
            // null check. The same instance is shown again on each click, so anything it keeps
            // between showings persists for the life of this form.
            formularioCompra = new BuyForm();
        }
        
        /// <summary>
        /// Runs once when the form first loads. It replaces the resource tooltips on the field
        /// labels with fixed English text that lists which document families each metadata field
        /// affects.
        /// </summary>
        private void ConfigMetaClean_Load(object sender, EventArgs e)
        {
            // Makes tooltips appear even while the form is not the active window, for example
            // while Outlook's main window has focus.
            this.toolTip1.ShowAlways = true;
            
            toolTip1.SetToolTip(this.labelTitle, "Applies to: Microsoft Office, PDF and Open Office documents");
            toolTip1.SetToolTip(this.labelSubject, "Applies to: Microsoft Office, PDF and Open Office documents");
            toolTip1.SetToolTip(this.labelAuthor, "Applies to: Microsoft Office, PDF and Open Office documents");
            toolTip1.SetToolTip(this.labelKeywords, "Applies to: Microsoft Office, PDF and Open Office documents");
            toolTip1.SetToolTip(this.labelCreationDate, "Applies to: Microsoft Office, PDF and Open Office documents");
            toolTip1.SetToolTip(this.labelModificationDate, "Applies to: Microsoft Office, PDF and Open Office documents");
            toolTip1.SetToolTip(this.labelLastPrintedDate, "Applies to: Microsoft Office and Open Office documents");
            toolTip1.SetToolTip(this.labelCreator, "Applies to: Microsoft Office documents");
            toolTip1.SetToolTip(this.labelProducer, "Applies to: PDF documents");
            toolTip1.SetToolTip(this.labelCategory, "Applies to: Microsoft Office documents");
            toolTip1.SetToolTip(this.labelComments, "Applies to: Microsoft Office, PDF and Open Office documents");
            toolTip1.SetToolTip(this.labelRevNumber, "Applies to: Microsoft Office and Open Office documents");
            toolTip1.SetToolTip(this.labelStatus, "Applies to: Microsoft Office documents");
            toolTip1.SetToolTip(this.labelLastModifiedBy, "Applies to: Microsoft Office and Open Office documents");
            toolTip1.SetToolTip(this.labelContentType, "Applies to: Microsoft Office documents");
            toolTip1.SetToolTip(this.labelCompany, "Applies to: Microsoft Office documents");
            toolTip1.SetToolTip(this.labelTemplate, "Applies to: Microsoft Office documents");
            toolTip1.SetToolTip(this.labelManager, "Applies to: Microsoft Office documents");
            toolTip1.SetToolTip(this.labelEditTime, "Applies to: Microsoft Office, PDF and Open Office documents");
            toolTip1.SetToolTip(this.labelApplication, "Applies to: Microsoft Office, PDF and Open Office documents");
            toolTip1.SetToolTip(this.labelLastPrintedBy, "Applies to: Open Office documents");

            // Leaves the buy/update label clickable whenever the form loads. labelComprar_Click
            // decides at click time whether it acts as purchase or update.
            labelComprar.Enabled = true;
        }
        
        /// <summary>
        /// Reads the ON radio button directly, so the answer reflects what is on screen, including
        /// an unsaved change, not only what SetCustomProperties last stored.
        /// </summary>
        public bool metaCleanActivo() { return this.radioButtonMetaCleanON.Checked; }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void labelTitle_Click(object sender, EventArgs e)
        {

        }
        // Metodo para actualizar el atributo "SOLO LECTURA" de un fichero que antes estaba activo
        private static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            // Clears the given flag bits with AND NOT. For example, ReadOnly|Archive with ReadOnly
            // removed leaves Archive. Removing a flag that isn't set returns the value unchanged.
            return attributes & ~attributesToRemove;
        }

        private void buttonSalir_Click(object sender, EventArgs e)
        {
            // Hides rather than closes, so the same instance and its control state are reused the
            // next time the form is shown.
            this.Hide();
        }

        /// <summary>
        /// Off the UI thread, this handler re-runs itself on the UI thread. On the UI thread it has
        /// no further work, because the effects of switching mode are in
        /// radioButtonRemoveAll_Click.
        /// </summary>
        private void radioButtonRemoveAll_CheckedChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                LlamarFuncionDelegada delegado = new LlamarFuncionDelegada(radioButtonRemoveAll_CheckedChanged);
                // Invoke blocks the calling thread until the UI thread has run the delegate. In
                // the re-entered call InvokeRequired is false, so the call falls through without
                // recursing again.
                this.Invoke(delegado, new object[] { sender, e });
            }
        }

        /// <summary>
        /// Same thread hand-off as radioButtonRemoveAll_CheckedChanged. The visible effects of
        /// choosing Custom are in radioButtonCustom_Click.
        /// </summary>
        private void radioButtonCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                LlamarFuncionDelegada delegado = new LlamarFuncionDelegada(radioButtonCustom_CheckedChanged);
                this.Invoke(delegado, new object[] { sender, e });
            }
        }

        private void radioButtonMetaCleanOFF_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radioButtonMetaCleanON_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the creation date picker greyed out while its remove box is ticked, matching
        /// rellenaDict, which stores an empty creationDate in that case. A call from another thread
        /// is passed to radioButtonCustom_Click on the UI thread instead.
        /// </summary>
        private void checkBoxRemoveCreationDate_CheckedChanged(object sender, EventArgs e)
        {
            // Ejecutado desde hilo separado
            if (this.InvokeRequired)
            {
                LlamarFuncionDelegada delegado = new LlamarFuncionDelegada(radioButtonCustom_Click);
                this.Invoke(delegado, new object[] { sender, e });
            }
            else
            {
                // Enabled is always the inverse of Checked. A ticked box means the date will be
                // stored as empty, so the picker can't be edited.
                if (checkBoxRemoveCreationDate.Checked) { dateTimeCreation.Enabled = false; }
                else { dateTimeCreation.Enabled = true; }
            }
        }

        /// <summary>
        /// Same pattern as checkBoxRemoveCreationDate_CheckedChanged, for the modification date
        /// picker and the modificationDate key.
        /// </summary>
        private void checkBoxRemoveModDate_CheckedChanged(object sender, EventArgs e)
        {
            // Ejecutado desde hilo separado
            if (this.InvokeRequired)
            {
                LlamarFuncionDelegada delegado = new LlamarFuncionDelegada(radioButtonCustom_Click);
                this.Invoke(delegado, new object[] { sender, e });
            }
            else
            {
                if (checkBoxRemoveModDate.Checked) { dateTimeModification.Enabled = false; }
                else { dateTimeModification.Enabled = true; }
            }
        }

        /// <summary>
        /// Same pattern as checkBoxRemoveCreationDate_CheckedChanged, for the last printed date
        /// picker and the lastPrintedDate key.
        /// </summary>
        private void checkBoxRemovePrintedDate_CheckedChanged(object sender, EventArgs e)
        {
            // Ejecutado desde hilo separado
            if (this.InvokeRequired)
            {
                LlamarFuncionDelegada delegado = new LlamarFuncionDelegada(radioButtonCustom_Click);
                this.Invoke(delegado, new object[] { sender, e });
            }
            else
            {
                if (checkBoxRemovePrintedDate.Checked) { dateTimeLastPrintedDate.Enabled = false; }
                else { dateTimeLastPrintedDate.Enabled = true; }
            }
        }
        /// <summary>
        /// Created in the constructor and reused on every purchase click, so it is never null when
        /// labelComprar_Click runs.
        /// </summary>
        private BuyForm formularioCompra;

        /// <summary>
        /// The label has two roles chosen by licence. If versionLicencia does not contain "trial"
        /// in any case, the click runs actualizaMetaClean, turns its returned code into a message,
        /// and deletes the temporary updater copy. For a trial licence it opens the BuyForm dialog
        /// modally, filled with the cached MetaCleanID. The update branch blocks this thread until
        /// the child process finishes writing its output.
        /// </summary>
        public void labelComprar_Click(object sender, EventArgs e)
        {
            // Lower-casing before the test sends "Trial", "TRIAL" and any other casing to the
            // purchase branch. Every other licence string takes the update branch.
            if (!ThisAddIn.versionLicencia.ToLower().Contains("trial")) // Comprobación por si se cambia manualmente el fichero de configuracion de suscripcion a perpetua
            {
                // Returns the text the child process printed. Only the four codes compared below
                // have dedicated messages, and anything else is treated as an error description.
                string resultado = actualizaMetaClean(); // MetaClean actualizado!!  
                
                // actualizaMetaClean returns "reinicioPendiente" without starting any process once
                // an update has succeeded in this session, so the user is only asked to restart.
                if(resultado.Equals("reinicioPendiente"))
                {
                    MessageBox.Show(ThisAddIn.res_mananager.GetString("ReiniciarDespuesDeActualizar"), ThisAddIn.res_mananager.GetString("Actualizacion_Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (resultado.Equals("NoHayNuevaVersion"))
                {
                    // A non-empty clienteCorporativo selects the registered-product message. That
                    // message has the subscription end date appended in day-month-year form with
                    // dashes.
                    if (ThisAddIn.clienteCorporativo.Length > 0)
                    {
                        MessageBox.Show(ThisAddIn.res_mananager.GetString("NohayNuevsVersionesProductoRegistrado") + " " + Globals.ThisAddIn.fechaFinSuscripcion.ToString("dd-MM-yyyy"), ThisAddIn.res_mananager.GetString("Actualizacion_Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(ThisAddIn.res_mananager.GetString("NohayNuevsVersionesProductoNoRegistrado"), ThisAddIn.res_mananager.GetString("Actualizacion_Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }                
                else if (resultado.Equals("actualizacionRealizada"))
                {                    
                    MessageBox.Show(ThisAddIn.res_mananager.GetString("ActualizacionOK"), ThisAddIn.res_mananager.GetString("Actualizacion_Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Setting this flag makes every later click in this session stop at the first
                    // check in actualizaMetaClean, so the update process is not launched a second
                    // time before restart.
                    Globals.ThisAddIn.reinicioOutlookPendiente = true;
                    ThisAddIn.Log.Info(ThisAddIn.res_mananager.GetString("ActualizacionOK") + " :::: Usuario: " + ThisAddIn.userLogged);
                }
                else
                {
                    // Covers any other output, including an empty string, and shows it after the
                    // localised error prefix.
                    MessageBox.Show(ThisAddIn.res_mananager.GetString("OcurrioEsteError") + " " + resultado, ThisAddIn.res_mananager.GetString("ProcesoActualizacion_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Runs after every update attempt, whatever its result, so the temporary
                // executable copy does not stay in rootPathAppCore. A failed delete is only
                // logged, and the click still completes normally.
                try
                {
                    if (System.IO.File.Exists(System.IO.Path.Combine(ThisAddIn.rootPathAppCore, "MetaCleanMailTemp.exe")))
                    {
                        System.IO.File.Delete(System.IO.Path.Combine(ThisAddIn.rootPathAppCore, "MetaCleanMailTemp.exe"));
                        ThisAddIn.Log.Debug("Fichero borrado correctamente: " + System.IO.Path.Combine(ThisAddIn.rootPathAppCore, "MetaCleanMailTemp.exe"));
                    }
                }
                catch (Exception ex)
                {
                    ThisAddIn.Log.Error("Error al borrar el fichero: " + System.IO.Path.Combine(ThisAddIn.rootPathAppCore, "MetaCleanMailTemp.exe") + " :::: " + ex.Message + " :::: Result :::: Fail");
                }
            }
            else
            {
                // Loads the ID only while it is still empty. A non-empty result is kept for all
                // later clicks on this form.
                if (MetaCleanID == "")
                {
                    MetaCleanID = formularioCompra.cargaMetaCleanID();
                }

                formularioCompra.textBoxMetaCleanID.Text = MetaCleanID;
                // ShowDialog is modal, so this handler does not return until the BuyForm window is
                // closed.
                formularioCompra.ShowDialog();
            }
        }

        /// <summary>
        /// Runs the MetaCleanMail.exe program with -updateMetaClean as a hidden child process and
        /// returns its whole standard output as the result code. The program is first copied to
        /// MetaCleanMailTemp.exe and the copy is what runs, so the running process holds the copy
        /// and not the original file. The call blocks until the child closes its output. A Worker
        /// thread runs alongside it for that whole time.
        /// </summary>
        public string actualizaMetaClean()
        {
            // Short-circuits once an update has completed in this session. No file is copied and
            // no process is started.
            if (Globals.ThisAddIn.reinicioOutlookPendiente)
            {
                return "reinicioPendiente";
            }

            // overwrite is true, so a copy left from an earlier attempt is replaced instead of
            // making File.Copy throw IOException.
            System.IO.File.Copy(System.IO.Path.Combine(ThisAddIn.rootPathAppCore, "MetaCleanMail.exe"), System.IO.Path.Combine(ThisAddIn.rootPathAppCore, "MetaCleanMailTemp.exe"), true);
            System.Diagnostics.ProcessStartInfo procStartInfo;

            procStartInfo = new System.Diagnostics.ProcessStartInfo(ThisAddIn.rootPathAppCore + "\\MetaCleanMailTemp.exe");
            // UseShellExecute must be false for RedirectStandardOutput to be allowed.
            // CreateNoWindow keeps the child's console hidden.
            procStartInfo.UseShellExecute = false;
            procStartInfo.CreateNoWindow = true;
            procStartInfo.RedirectStandardOutput = true;

            // Joins the application name and version with one space. The value is passed in quotes
            // below, so a name containing spaces stays a single argument.
            string nombreVersion = ThisAddIn.nombreAplicacion + " " + ThisAddIn.versionAplicacion;
            // In debug mode the child also gets a log file path under rootPathAppCore\logFiles.
            // Otherwise only the name and version are passed.
            if (ThisAddIn.isDebugMode)
                procStartInfo.Arguments = "-updateMetaClean \"" + nombreVersion + "\" -log \"" + ThisAddIn.rootPathAppCore + "\\logFiles\\MetaCleanCore.log\"";
            else
                procStartInfo.Arguments = "-updateMetaClean \"" + nombreVersion + "\"";

            ThisAddIn.Log.Debug("Iniciando proceso de actualizacion MetaClean for Outlook, parametros :::: " + procStartInfo.Arguments);

            // The Worker is built with the localised downloading text and runs DoWork on its own
            // thread while the child works. The empty loop after Start spins until the thread is
            // alive, so RequestStop below can't run before DoWork has started.
            Worker workerObject = new Worker(ThisAddIn.res_mananager.GetString("DescargandoActualizacion"));
            System.Threading.Thread workerThread = new System.Threading.Thread(workerObject.DoWork);
            workerThread.Start();
            while (!workerThread.IsAlive) ;

            // ReadToEnd blocks until the child closes its standard output. The text it prints is
            // the result code that labelComprar_Click compares against, such as
            // "actualizacionRealizada" or "NoHayNuevaVersion".
            string ret;
            // The using block disposes the Process object once the output is read. If Start or the
            // earlier File.Copy throws, the exception leaves this method and the Worker thread is
            // not stopped here.
            using (System.Diagnostics.Process proceso = System.Diagnostics.Process.Start(procStartInfo)) ret = proceso.StandardOutput.ReadToEnd();

            // Stop is requested only after the full output has arrived. Join then waits for DoWork
            // to return, so the worker thread has ended before the result is handed back.
            workerObject.RequestStop();
            workerThread.Join();

            return ret;
        }

        /// <summary>
        /// Builds a dictionary from the current controls and compares it with the shared
        /// configuration. Identical content just hides the form. The form saves before hiding only
        /// when the shared configuration has fewer than two entries and its MetaCleanPower value
        /// contains "true". In every other case the edits stay in the controls unsaved until
        /// aplicaConfiguracionVentana reloads them.
        /// </summary>
        private void labelSalir_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> nuevaPlantillaConfiguracion = rellenaDict();
            String valor = "";
            // TryGetValue leaves valor null when the key is missing, and the null test below
            // depends on that.
            ThisAddIn.plantillaConfiguracion.TryGetValue("MetaCleanPower", out valor);
            // Equal counts plus an empty Except mean both dictionaries hold the same keys with the
            // same values. KeyValuePair equality compares both key and value. For example, old
            // {a=1, b=2} against new {a=1, b=3} gives Except = {b=2}, so copiaOK is false.
            bool copiaOK = ThisAddIn.plantillaConfiguracion.Count == nuevaPlantillaConfiguracion.Count && ThisAddIn.plantillaConfiguracion.Except(nuevaPlantillaConfiguracion).Any() == false;
            if (copiaOK)
            {
                this.Hide();
                return;
            }

            // Fewer than two entries with MetaCleanPower found means the configuration holds only
            // the power flag. In that case the full set from the controls is written, without a
            // confirmation message.
            if ((ThisAddIn.plantillaConfiguracion.Count < 2) && valor!=null && valor.ToLower().Contains("true"))
            {
                SetCustomProperties(nuevaPlantillaConfiguracion, false);
                this.Hide();
                return;
            }

            // Reached when settings differ but the small-configuration case does not apply.
            // Nothing is written.
            this.Hide();
        }

        private void selectTextBox(TextBox obj, string campo)
        {
            // Inserts the field name in place of "XXX" in the localised message. The box is then
            // focused with all its text selected, so the user can overwrite the offending value at
            // once.
            MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido").Replace("XXX", campo), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            obj.Focus(); obj.SelectionStart = 0; obj.SelectionLength = obj.Text.Length;
        }

        /// <summary>
        /// Builds a new dictionary with the same 33 keys as configAndMetaTagsArray, in the same
        /// order, which is also the order SetCustomProperties writes lines to the file. Text fields
        /// are trimmed. Values not edited on this form (debugMode and the dashboard hash) come from
        /// ThisAddIn, so saving keeps them in the file.
        /// </summary>
        public Dictionary<string, string> rellenaDict()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("title", this.textBoxTitle.Text.Trim());
            dict.Add("subject", this.textBoxSubject.Text.Trim());
            dict.Add("author", this.textBoxAuthor.Text.Trim());
            dict.Add("keywords", this.textBoxKeywords.Text.Trim());
            dict.Add("creator", this.textBoxCreator.Text.Trim());
            dict.Add("producer", this.textBoxProducer.Text.Trim());
            dict.Add("category", this.textBoxCategory.Text.Trim());
            dict.Add("comments", this.textBoxComments.Text.Trim());
            dict.Add("status", this.textBoxStatus.Text.Trim());
            dict.Add("lastModifiedBy", this.textBoxLastModifiedBy.Text.Trim());
            dict.Add("contentType", this.textBoxContentType.Text.Trim());
            dict.Add("company", this.textBoxCompany.Text.Trim());
            dict.Add("template", this.textBoxTemplate.Text.Trim());
            dict.Add("manager", this.textBoxManager.Text.Trim());
            dict.Add("application", this.textBoxApplication.Text.Trim());
            dict.Add("lastPrintedBy", this.textBoxLastPrintedBy.Text.Trim());

            // A date is stored only in Custom mode with its remove box unticked. Otherwise the
            // value is the empty string, which muestraValoresPlantilla reads as "remove" because
            // its length is under 2. The pattern is day/month/year, a comma and a space, then
            // 24-hour time. The invariant culture keeps "/" and ":" literal whatever the user's
            // locale, and muestraValoresPlantilla parses with the same pattern and culture.
            if (!checkBoxRemoveCreationDate.Checked && radioButtonCustom.Checked)
                dict.Add("creationDate", this.dateTimeCreation.Value.ToString("dd/MM/yyyy, HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            else
                dict.Add("creationDate", "");
            if (!checkBoxRemoveModDate.Checked && radioButtonCustom.Checked)
                dict.Add("modificationDate", this.dateTimeModification.Value.ToString("dd/MM/yyyy, HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            else
                dict.Add("modificationDate", "");
            if (!checkBoxRemovePrintedDate.Checked && radioButtonCustom.Checked)
                dict.Add("lastPrintedDate", this.dateTimeLastPrintedDate.Value.ToString("dd/MM/yyyy, HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            else
                dict.Add("lastPrintedDate", "");

            // Takes the control's displayed Text, not Value. An edit box cleared by
            // muestraValoresPlantilla(true) is therefore stored as an empty string.
            dict.Add("revisionNumber", this.numericUpDownRevNumber.Text.Trim());
            dict.Add("editionTotalTime", this.numericUpDownEditTime.Text.Trim());
            // bool.ToString produces "True" or "False". The readers in this class test with
            // ToLower().Contains("true"), so either casing is understood.
            dict.Add("MetaCleanPower", this.radioButtonMetaCleanON.Checked.ToString());
            dict.Add("fileType-PDF", this.checkBoxPDF.Checked.ToString());
            dict.Add("fileType-MO", this.checkBoxMicrosoftOffice.Checked.ToString());
            dict.Add("fileType-OO", this.checkBoxOpenOffice.Checked.ToString());
            dict.Add("fileType-MM", this.checkBoxMultimedia.Checked.ToString());
            dict.Add("fileType-ZIP", this.checkBoxZIP.Checked.ToString());
            dict.Add("removeAllMetadata", this.radioButtonRemoveAll.Checked.ToString()); // radioButtonRemoveAll / radioButtonCustom
            dict.Add("fileType-PDFSigned", this.checkBoxPdfSigned.Checked.ToString());
            dict.Add("excluded-Domains", this.textBoxExcludedDomains.Text.Trim());            
            dict.Add("keyWordsAlert", this.inputKeyWordsAlert.Text.Trim());
            // Not editable here, so it is carried over from ThisAddIn so that a save from this
            // form doesn't drop it from the file.
            dict.Add("debugMode", ThisAddIn.isDebugMode.ToString());
            dict.Add("metadataTemplateDashBoardSHA256", ThisAddIn.metadataTemplateDashBoardSHA256);

            return dict;
        }

        /// <summary>
        /// Merges a template received as an XML element into the configuration and saves only if
        /// something changed. It starts from the shared entries whose keys appear in
        /// configAndMetaTagsArray. Each standard field is then overwritten from the child element
        /// of the same name, or removed when that element is absent, and custom_metadata children
        /// are added. The result goes through SetCustomProperties without a message. It returns
        /// "correcto", or the exception text if something throws. A null or childless element only
        /// writes a warning to the log.
        /// </summary>
        public String saveMetadataTemplate(String metadataTemplateFile, XElement resultadoJSON)
        {
            String resultado = "correcto";

            // 1) PASO!!! En El hidden plantilla, la anadimos al ini, para que se carguen en los metodos
            Dictionary<string, string> dictNUEVA = new Dictionary<string, string>();
            try
            {
                // HasElements is false both for an empty element and for one holding only text. In
                // either case neither the file nor the shared dictionary is touched.
                if ((resultadoJSON != null) && (resultadoJSON.HasElements))
                {
                    // Only keys listed in configAndMetaTagsArray are carried over. Any other
                    // entry, such as a custom key from an earlier template, is dropped here and
                    // returns only if this template's custom_metadata still lists it. The else
                    // branch leaves resultado at "correcto".
                    foreach (KeyValuePair<string, string> kvp in ThisAddIn.plantillaConfiguracion)
                    {
                        // Si el elemento no esta en el fichero, sera un atributo del documento....
                        if (configAndMetaTagsArray.Any(kvp.Key.Equals))
                        {
                            dictNUEVA.Add(kvp.Key, kvp.Value);
                        }
                        else
                        {
                            resultado = "correcto";
                        }
                    }

                    // Miramos si sigue habiendo algun xml y modificamos los valores del dictionary con los valores finales de la plantilla
                    // Volcamos valores de los metadatos(title, subject, author, keywords, creationDate, modDate, custom-metadata, etc...) en el fichero .INI                   

                    dictNUEVA["metadataTemplateDashBoardSHA256"] = ThisAddIn.metadataTemplateDashBoardSHA256;
                    // A tipo value of "e", in any case, sets removeAllMetadata to "True". Any
                    // other value sets it to "False". A missing tipo keeps the previous value.
                    if (resultadoJSON.XPathSelectElement("tipo") != null)
                    {
                        dictNUEVA["removeAllMetadata"] = resultadoJSON.XPathSelectElement("tipo").Value.ToLower().Equals("e") ? "True" : "False";
                    }
                    // Every standard field follows the same rule. If the element is present, its
                    // text replaces the value, and an empty element gives an empty string. If it
                    // is absent, the key is deleted so the old value doesn't linger. For example,
                    // a stored author with no author element in the template leaves no author key,
                    // and muestraValoresPlantilla then shows an empty box because TryGetValue
                    // yields null.
                    if (resultadoJSON.XPathSelectElement("author") != null)
                    {
                        dictNUEVA["author"] = resultadoJSON.XPathSelectElement("author").Value;
                    }
                    else if (dictNUEVA.ContainsKey("author")) { dictNUEVA.Remove("author"); }// Eliminamos elemento si ya no esta, ya que si no, mantendrá su valor ...
                    if (resultadoJSON.XPathSelectElement("title") != null)
                    {
                        dictNUEVA["title"] = resultadoJSON.XPathSelectElement("title").Value;
                    }
                    else if (dictNUEVA.ContainsKey("title")) { dictNUEVA.Remove("title"); }// Eliminamos elemento si ya no esta, ya que si no, mantendrá su valor ...
                    if (resultadoJSON.XPathSelectElement("subject") != null)
                    {
                        dictNUEVA["subject"] = resultadoJSON.XPathSelectElement("subject").Value;
                    }
                    else if (dictNUEVA.ContainsKey("subject")) { dictNUEVA.Remove("subject"); }// Eliminamos elemento si ya no esta, ya que si no, mantendrá su valor ...
                    if (resultadoJSON.XPathSelectElement("keywords") != null)
                    {
                        dictNUEVA["keywords"] = resultadoJSON.XPathSelectElement("keywords").Value;
                    }
                    else if (dictNUEVA.ContainsKey("keywords")) { dictNUEVA.Remove("keywords"); }// Eliminamos elemento si ya no esta, ya que si no, mantendrá su valor ...
                    if (resultadoJSON.XPathSelectElement("creator") != null)
                    {
                        dictNUEVA["creator"] = resultadoJSON.XPathSelectElement("creator").Value;
                    }
                    else if (dictNUEVA.ContainsKey("creator")) { dictNUEVA.Remove("creator"); }// Eliminamos elemento si ya no esta, ya que si no, mantendrá su valor ...
                    if (resultadoJSON.XPathSelectElement("producer") != null)
                    {
                        dictNUEVA["producer"] = resultadoJSON.XPathSelectElement("producer").Value;
                    }
                    else if (dictNUEVA.ContainsKey("producer")) { dictNUEVA.Remove("producer"); }
                    if (resultadoJSON.XPathSelectElement("category") != null)
                    {
                        dictNUEVA["category"] = resultadoJSON.XPathSelectElement("category").Value;
                    }
                    else if (dictNUEVA.ContainsKey("category")) { dictNUEVA.Remove("category"); }
                    if (resultadoJSON.XPathSelectElement("comments") != null)
                    {
                        dictNUEVA["comments"] = resultadoJSON.XPathSelectElement("comments").Value;
                    }
                    else if (dictNUEVA.ContainsKey("comments")) { dictNUEVA.Remove("comments"); }
                    if (resultadoJSON.XPathSelectElement("revisionNumber") != null)
                    {
                        dictNUEVA["revisionNumber"] = resultadoJSON.XPathSelectElement("revisionNumber").Value;
                    }
                    else if (dictNUEVA.ContainsKey("revisionNumber")) { dictNUEVA.Remove("revisionNumber"); }
                    if (resultadoJSON.XPathSelectElement("status") != null)
                    {
                        dictNUEVA["status"] = resultadoJSON.XPathSelectElement("status").Value;
                    }
                    else if (dictNUEVA.ContainsKey("status")) { dictNUEVA.Remove("status"); }
                    if (resultadoJSON.XPathSelectElement("lastModifiedBy") != null)
                    {
                        dictNUEVA["lastModifiedBy"] = resultadoJSON.XPathSelectElement("lastModifiedBy").Value;
                    }
                    else if (dictNUEVA.ContainsKey("lastModifiedBy")) { dictNUEVA.Remove("lastModifiedBy"); }
                    if (resultadoJSON.XPathSelectElement("contentType") != null)
                    {
                        dictNUEVA["contentType"] = resultadoJSON.XPathSelectElement("contentType").Value;
                    }
                    else if (dictNUEVA.ContainsKey("contentType")) { dictNUEVA.Remove("contentType"); }
                    if (resultadoJSON.XPathSelectElement("company") != null)
                    {
                        dictNUEVA["company"] = resultadoJSON.XPathSelectElement("company").Value;
                    }
                    else if (dictNUEVA.ContainsKey("company")) { dictNUEVA.Remove("company"); }
                    if (resultadoJSON.XPathSelectElement("template") != null)
                    {
                        dictNUEVA["template"] = resultadoJSON.XPathSelectElement("template").Value;
                    }
                    else if (dictNUEVA.ContainsKey("template")) { dictNUEVA.Remove("template"); }
                    if (resultadoJSON.XPathSelectElement("manager") != null)
                    {
                        dictNUEVA["manager"] = resultadoJSON.XPathSelectElement("manager").Value;
                    }
                    else if (dictNUEVA.ContainsKey("manager")) { dictNUEVA.Remove("manager"); }
                    if (resultadoJSON.XPathSelectElement("editionTotalTime") != null)
                    {
                        dictNUEVA["editionTotalTime"] = resultadoJSON.XPathSelectElement("editionTotalTime").Value;
                    }
                    else if (dictNUEVA.ContainsKey("editionTotalTime")) { dictNUEVA.Remove("editionTotalTime"); }
                    if (resultadoJSON.XPathSelectElement("application") != null)
                    {
                        dictNUEVA["application"] = resultadoJSON.XPathSelectElement("application").Value;
                    }
                    else if (dictNUEVA.ContainsKey("application")) { dictNUEVA.Remove("application"); }
                    if (resultadoJSON.XPathSelectElement("lastPrintedBy") != null)
                    {
                        dictNUEVA["lastPrintedBy"] = resultadoJSON.XPathSelectElement("lastPrintedBy").Value;
                    }
                    else if (dictNUEVA.ContainsKey("lastPrintedBy")) { dictNUEVA.Remove("lastPrintedBy"); }
                    // Date values are copied as text. muestraValoresPlantilla later parses them
                    // with the pattern "dd/MM/yyyy, HH:mm:ss", so a template date in any other
                    // shape raises an error dialog when the template is shown.
                    if (resultadoJSON.XPathSelectElement("creationDate") != null)
                    {
                        dictNUEVA["creationDate"] = resultadoJSON.XPathSelectElement("creationDate").Value;
                    }
                    else if (dictNUEVA.ContainsKey("creationDate")) { dictNUEVA.Remove("creationDate"); }
                    if (resultadoJSON.XPathSelectElement("modificationDate") != null)
                    {
                        dictNUEVA["modificationDate"] = resultadoJSON.XPathSelectElement("modificationDate").Value;
                    }
                    else if (dictNUEVA.ContainsKey("modificationDate")) { dictNUEVA.Remove("modificationDate"); }
                    if (resultadoJSON.XPathSelectElement("lastPrintedDate") != null)
                    {
                        dictNUEVA["lastPrintedDate"] = resultadoJSON.XPathSelectElement("lastPrintedDate").Value;
                    }
                    else if (dictNUEVA.ContainsKey("lastPrintedDate")) { dictNUEVA.Remove("lastPrintedDate"); }

                    // Each custom_metadata child becomes an extra key. If the child has an item
                    // attribute, that attribute names the key, with every space written as a
                    // backslash followed by a space. Otherwise the element's own name is used. For
                    // example, item="Project code" with text 42 adds the key Project\ code with
                    // value 42. A later child with the same key overwrites an earlier one.
                    if (resultadoJSON.XPathSelectElement("custom_metadata") != null)
                    {
                        foreach (System.Xml.Linq.XElement metaXML in resultadoJSON.XPathSelectElement("custom_metadata").Elements())
                        {
                            if (metaXML.HasAttributes && metaXML.Attribute("item") != null)
                            {
                                dictNUEVA[metaXML.Attribute("item").Value.Replace(" ", "\\ ")] = metaXML.Value;
                                continue;
                            }
                            dictNUEVA[metaXML.Name.ToString()] = metaXML.Value;
                        }
                    }

                    // 2) PASO!!! Si el .ini de la plantilla es igual, NO escribimos en el .ini
                    bool copiaOK = false;
                    // Manual comparison: same count, and every new key present in the old
                    // dictionary with an equal value. Any missing key or differing value stops the
                    // loop with copiaOK false. When nothing differs, no write happens and the file
                    // on disk is left untouched.
                    if (dictNUEVA.Count == ThisAddIn.plantillaConfiguracion.Count)
                    {
                        copiaOK = true;
                        foreach (KeyValuePair<string, string> kvp in dictNUEVA)
                        {
                            string valor;
                            if (ThisAddIn.plantillaConfiguracion.TryGetValue(kvp.Key, out valor))
                            {
                                if (valor != kvp.Value) { copiaOK = false; break; } //si algun campo es diferente, copiaOK = false;
                            }
                            else { copiaOK = false; break; } //si no existe la clave, copiaOK = false;
                        }
                    }

                    // SetCustomProperties catches and shows its own errors, so a failed write does
                    // not reach the catch below and resultado stays "correcto".
                    if (!copiaOK) { SetCustomProperties(dictNUEVA, false); }
                }
                else
                {
                    // The null-conditional call avoids a NullReferenceException when no element
                    // was passed. The log line then ends after the separator.
                    ThisAddIn.Log.Warn("Metadata template is empty :::: " + resultadoJSON?.ToString());
                }
            }
            catch (Exception ex)
            {
                // Any exception during the merge is returned as its message, so the caller
                // receives text instead of an exception.
                resultado = ex.Message;
            }

            return resultado;
        }

        
        /// <summary>
        /// Validates the form, then saves. The comma-separated excluded domains are checked first.
        /// Then each metadata text box is checked in a fixed order for "=", stopping at the first
        /// one found. A corporate licence without template-modify permission is refused. Otherwise
        /// rellenaDict's result is saved and a confirmation is shown.
        /// </summary>
        private void labelSaveConfig_Click(object sender, EventArgs e)
        {
            // Metodo especifico para comprobar los dominios excluidos
            if (textBoxExcludedDomains.Text.Trim().Length > 0)
            {
                // For example, "a.com, b.org" splits into "a.com" and " b.org", and the second
                // passes after trimming. "a.com,,b.org" or a trailing comma yields an empty entry,
                // which fails the check below.
                String [] dominios = textBoxExcludedDomains.Text.Trim().Split(',');
                // Validaciones: NO BLANCOS, NADA DE URLs con HTTP, no espacios, no ; no @ no arroba
                for (int i=0; i < dominios.Length;i++)
                {
                    if ((dominios[i].Trim().Length == 0) || (dominios[i].Trim().Contains(" ")) || (!dominios[i].Contains(".")) || dominios[i].Contains("@") || dominios[i].ToLower().Trim().StartsWith("http") || dominios[i].Contains(";"))
                    {
                        MessageBox.Show(ThisAddIn.res_mananager.GetString("DominioNoValido").Replace("XXX", dominios[i]), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Returning here leaves the save label enabled, because it has not been
                        // disabled yet.
                        return;
                    }
                }
            }

            // Disabled while the checks and the write run, so a second click can't start another
            // save. Each path below sets it back to enabled.
            labelSaveConfig.Enabled = false;

            // The KeyPress handlers block a typed "=", but pasted text can still contain one, so
            // every field is checked again here. Only the first offending field, in this order, is
            // reported and selected.
            if (this.textBoxSubject.Text.Contains("="))
            {
                selectTextBox(this.textBoxSubject, "Subject");
            }
            else if (this.textBoxTitle.Text.Contains("="))
            {
                selectTextBox(this.textBoxTitle, "Title");
            }
            else if (this.textBoxAuthor.Text.Contains("="))
            {
                selectTextBox(this.textBoxAuthor, "Author");
            }
            else if (this.textBoxKeywords.Text.Contains("="))
            {
                selectTextBox(this.textBoxKeywords, "Keywords");
            }
            else if (this.textBoxCreator.Text.Contains("="))
            {
                selectTextBox(this.textBoxCreator, "Creator");
            }
            else if (this.textBoxProducer.Text.Contains("="))
            {
                selectTextBox(this.textBoxProducer, "Producer");
            }
            else if (this.textBoxCategory.Text.Contains("="))
            {
                selectTextBox(this.textBoxCategory, "Category");
            }
            else if (this.textBoxComments.Text.Contains("="))
            {
                selectTextBox(this.textBoxComments, "Comments");
            }
            else if (this.textBoxStatus.Text.Contains("="))
            {
                selectTextBox(this.textBoxStatus, "Status");
            }
            else if (this.textBoxLastModifiedBy.Text.Contains("="))
            {
                selectTextBox(this.textBoxLastModifiedBy, "Last Modified By");
            }
            else if (this.textBoxContentType.Text.Contains("="))
            {
                selectTextBox(this.textBoxContentType, "ContentType");
            }
            else if (this.textBoxCompany.Text.Contains("="))
            {
                selectTextBox(this.textBoxCompany, "Company");
            }
            else if (this.textBoxTemplate.Text.Contains("="))
            {
                selectTextBox(this.textBoxTemplate, "Template");
            }
            else if (this.textBoxManager.Text.Contains("="))
            {
                selectTextBox(this.textBoxManager, "Manager");
            }
            else if (this.textBoxApplication.Text.Contains("="))
            {
                selectTextBox(this.textBoxApplication, "Application");
            }
            else if (this.textBoxLastPrintedBy.Text.Contains("="))
            {
                selectTextBox(this.textBoxLastPrintedBy, "Last Printed By");
            }
            else
            {
                // Si es Licencia Corporativa y no tiene permisos de "Modificar plantillas", NO puede hacer nada!!!
                if (Globals.ThisAddIn.isLicenciaCorp && !Globals.ThisAddIn.canModifyTemplate)
                {
                    MessageBox.Show(ThisAddIn.res_mananager.GetString("NecesitaPrivilegiosAdministrador"), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    labelSaveConfig.Enabled = true;
                    return;
                }                
                else
                {
                    // true makes SetCustomProperties show the confirmation after a successful
                    // write.
                    SetCustomProperties(rellenaDict(), true);
                }
            }
            labelSaveConfig.Enabled = true;
        }

        /// <summary>
        /// Writes one key=value line per entry, in the dictionary's enumeration order, replacing
        /// the whole file. It then makes the given dictionary object the shared configuration and
        /// logs the values. The reference itself is stored, so later changes the caller makes to
        /// dict show up in ThisAddIn.plantillaConfiguracion. Errors are shown in a message box and
        /// not rethrown, so callers can't tell success from failure.
        /// </summary>
        public void SetCustomProperties(Dictionary<string, string> dict, bool muestraMensaje)
        {
            try
            {
                String filePath = ThisAddIn.metadataTemplateConfigFile; // ... path del fichero de configuracion
                if (!File.Exists(filePath))
                {
                    // File.Create returns an open stream. Close releases it immediately, so
                    // WriteAllLines can open the same file.
                    File.Create(filePath).Close();
                }

                //Las siguente líneas son tipo clave=valor
                String[] keyValuePairsArray = dict.Select(kvp => kvp.Key + "=" + kvp.Value).ToArray();

                //El fichero de configuracion se comprueba si existe y se crea. Despues sobrescribo
                System.IO.File.WriteAllLines(filePath, keyValuePairsArray);

                // Assigned only after WriteAllLines succeeded. If the write throws, the shared
                // dictionary keeps its previous contents.
                ThisAddIn.plantillaConfiguracion = dict; // Sobrescribimos en el diccionario, los valores del fichero

                // Escribimos en el log las propiedades/valores del fichero   
                String config = "";
                for (int i = 0; i < keyValuePairsArray.Length; i++)
                {
                    // The hash and the debug flag are left out of the log line. Every other pair
                    // is appended followed by ", ".
                    if (!keyValuePairsArray[i].StartsWith("metadataTemplateDashBoardSHA256=") && !keyValuePairsArray[i].StartsWith("debugMode="))
                    {
                        config += keyValuePairsArray[i] + ", ";
                    }
                }
                // Substring removes the final ", ". For example, pairs a=1 and b=2 are logged as
                // "a=1, b=2".
                ThisAddIn.Log.Info("Configuración guardada correctamente :::: Usuario: " + ThisAddIn.userLogged + " :::: Valores: " + config.Substring(0, config.Length - 2));

                if (muestraMensaje) { MessageBox.Show(ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Msg"), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Information); }
            }
            catch (UnauthorizedAccessException)
            {
                // Access denied gets its own warning naming rootPathAppCore. Any other failure
                // falls to the generic catch, which shows the full exception text.
                MessageBox.Show(ThisAddIn.res_mananager.GetString("VerificarPermisosEscrituraDirectorio") + " " + ThisAddIn.rootPathAppCore, ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ThisAddIn.res_mananager.GetString("OcurrioEsteError") + " " + ex, ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The same key=value writer as SetCustomProperties, but for activation.key in the
        /// activation folder under rootPathAppCore. It changes neither the shared configuration nor
        /// the log. File.Create does not create folders, so a missing activation folder raises
        /// DirectoryNotFoundException, which the generic catch reports.
        /// </summary>
        public void saveActivationKeyFile(Dictionary<string, string> dict, bool muestraMensaje)
        {
            try
            {
                string filePath = ThisAddIn.rootPathAppCore + "\\activation\\activation.key"; // ... path del fichero de configuracion
                if (!File.Exists(filePath))
                {
                    File.Create(filePath).Close();
                }

                //Las siguente líneas son tipo clave=valor
                String[] keyValuePairsArray = dict.Select(kvp => kvp.Key + "=" + kvp.Value).ToArray();

                //El fichero de activacion se comprueba si existe y se crea. Despues sobrescribo
                System.IO.File.WriteAllLines(filePath, keyValuePairsArray);

                if (muestraMensaje) { MessageBox.Show(ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Msg"), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Information); }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show(ThisAddIn.res_mananager.GetString("PermisosSobreDirectorio").Replace("XXX", ThisAddIn.rootPathAppCore), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ThisAddIn.res_mananager.GetString("OcurrioEsteError") + " " + ex, "MetaClean Activation Code", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads metadataTemplateConfigFile into a new dictionary. Each line is split at its first
        /// "=". Lines with no "=" and lines whose key starts with "#" or "//" are skipped. A
        /// missing file or a read error is shown to the user, and an empty or partial dictionary is
        /// returned, never null.
        /// </summary>
        public Dictionary<string, string> getCustomProperties()
        {
            Dictionary<string, string> dictPropiedadesFichero = new Dictionary<string, string>();
            try
            {
                String filePath = ThisAddIn.metadataTemplateConfigFile; // ... path del fichero de plantilla
                if (!File.Exists(filePath))
                {
                    MessageBox.Show(ThisAddIn.res_mananager.GetString("FileNotFound").Replace("XXX", filePath), "MetaClean Properties File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {

                    int indiceIgual = 0;
                    char[] charsToTrim = { ' ' };
                    // Read each line, splitting out the key
                    // (first character up to the equals sign) and the value (everything after the equals sign)
                    foreach (string dataLine in File.ReadAllLines(filePath))
                    {
                        // splitLine serves only to get the key and to confirm that an "=" exists.
                        // The value is taken as the substring after the first "=", so a value may
                        // itself contain "=". For example, "comments=a=b" gives key comments and
                        // value "a=b".
                        string[] splitLine = dataLine.Split('=');
                        string key = splitLine[0].Trim(charsToTrim);
                        if (splitLine.Length >= 2 && !key.StartsWith("#") && !key.StartsWith("//"))
                        {
                            indiceIgual = dataLine.IndexOf('=') + 1;
                            // Only spaces are trimmed, not tabs. A repeated key keeps the value of
                            // its last line.
                            dictPropiedadesFichero[key] = dataLine.Substring(indiceIgual).Trim(charsToTrim);
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show(ThisAddIn.res_mananager.GetString("PermisosSobreDirectorio").Replace("XXX", ThisAddIn.rootPathAppCore), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ThisAddIn.res_mananager.GetString("ErrorCargaFicheroConfiguracion").Replace("XXX", ex.Message), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return dictPropiedadesFichero;
        }

        /* Por ejemplo en el caso de la activacion
        */
        public Dictionary<string, string> getConfigProperties()
        {
            // The same parser as getCustomProperties, but for activation.key, with the path built
            // from DirectorySeparatorChar. This one uses Add, so a key repeated in the file throws
            // ArgumentException. The generic catch reports it, and the entries read before that
            // line are returned.
            Dictionary<string, string> dictPropiedadesFichero = new Dictionary<string, string>();
            try
            {
                String filePath = ThisAddIn.rootPathAppCore + System.IO.Path.DirectorySeparatorChar + "activation" + System.IO.Path.DirectorySeparatorChar + "activation.key";
                if (!File.Exists(filePath))
                {
                    MessageBox.Show(ThisAddIn.res_mananager.GetString("FileNotFound").Replace("XXX", filePath), "MetaClean Config Properties File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    int indiceIgual = 0;
                    char[] charsToTrim = { ' ' };
                    // Read each line, splitting out the key
                    // (first character up to the equals sign) and the value (everything after the equals sign)
                    foreach (string dataLine in File.ReadAllLines(filePath))
                    {
                        string[] splitLine = dataLine.Split('=');
                        string key = splitLine[0].Trim(charsToTrim);
                        if (splitLine.Length >= 2 && !key.StartsWith("#") && !key.StartsWith("//"))
                        {
                            indiceIgual = dataLine.IndexOf('=') + 1;
                            dictPropiedadesFichero.Add(key, dataLine.Substring(indiceIgual).Trim(charsToTrim));
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show(ThisAddIn.res_mananager.GetString("PermisosSobreDirectorio").Replace("XXX", ThisAddIn.rootPathAppCore), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ThisAddIn.res_mananager.GetString("ErrorCargaFicheroConfiguracion").Replace("XXX", ex.Message), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return dictPropiedadesFichero;
        }

        /// <summary>
        /// Copies the shared configuration into the controls. MetaCleanPower decides the path. When
        /// it is on, clicking the ON button re-enables the groups, and then the file types, keyword
        /// alert, domains and mode are loaded. When it is off, the OFF button is checked and the
        /// method stops. In that case the form is also locked when the configuration has fewer than
        /// two entries.
        /// </summary>
        public void aplicaConfiguracionVentana()
        {
            String valor = "";
            ThisAddIn.plantillaConfiguracion.TryGetValue("MetaCleanPower", out valor);
            if (valor != null && valor.ToLower().Contains("true"))
            {
                this.radioButtonMetaCleanON.Enabled = true;
                // Enabled is set first because PerformClick does nothing on a disabled button. The
                // raised Click runs radioButtonMetaCleanON_Click, which selects RemoveAll and
                // disables the tab. The mode loaded at the end of this method can change both.
                this.radioButtonMetaCleanON.PerformClick();
                // Fewer than two entries with MetaCleanPower found means the power flag is the
                // only entry, so there is nothing else to load.
                if (ThisAddIn.plantillaConfiguracion.Count < 2) { return; }
            }
            else
            {
                // Checked is set directly, so radioButtonMetaCleanOFF_Click does not run. The
                // groups keep their current state unless the branch below disables them.
                this.radioButtonMetaCleanOFF.Checked = true;

                // With fewer than two entries (an empty configuration, or the power flag alone),
                // every group, the ON button and the save label are disabled and all file-type
                // boxes are cleared, so nothing is left to edit.
                if (ThisAddIn.plantillaConfiguracion.Count < 2)
                {
                    this.groupBoxFileType.Enabled = false;
                    this.groupBoxMetadataOptions.Enabled = false;
                    this.tabControlPlantilla.Enabled = false;
                    this.checkBoxPDF.Checked = false;
                    this.checkBoxPdfSigned.Checked = false;
                    this.checkBoxMicrosoftOffice.Checked = false;
                    this.checkBoxOpenOffice.Checked = false;
                    this.checkBoxMultimedia.Checked = false;
                    this.checkBoxZIP.Checked = false;
                    this.radioButtonMetaCleanON.Enabled = false;
                    this.labelSaveConfig.Enabled = false;
                }
                return;
            }

            ThisAddIn.plantillaConfiguracion.TryGetValue("fileType-PDF", out valor);
            // Each file-type flag uses the same test. A value containing "true" in any case ticks
            // the box, and a missing or other value unticks it.
            if (valor != null && valor.ToLower().Contains("true")) { this.checkBoxPDF.CheckState = System.Windows.Forms.CheckState.Checked; }
            else { this.checkBoxPDF.CheckState = System.Windows.Forms.CheckState.Unchecked; }

            ThisAddIn.plantillaConfiguracion.TryGetValue("fileType-PDFSigned", out valor);
            if (valor != null && valor.ToLower().Contains("true")) { this.checkBoxPdfSigned.CheckState = System.Windows.Forms.CheckState.Checked; }
            else { this.checkBoxPdfSigned.CheckState = System.Windows.Forms.CheckState.Unchecked; }
          
            ThisAddIn.plantillaConfiguracion.TryGetValue("fileType-MO", out valor);
            if (valor != null && valor.ToLower().Contains("true")) { this.checkBoxMicrosoftOffice.CheckState = System.Windows.Forms.CheckState.Checked; }
            else { this.checkBoxMicrosoftOffice.CheckState = System.Windows.Forms.CheckState.Unchecked; }

            ThisAddIn.plantillaConfiguracion.TryGetValue("fileType-OO", out valor);
            if (valor != null && valor.ToLower().Contains("true")) { this.checkBoxOpenOffice.CheckState = System.Windows.Forms.CheckState.Checked; }
            else { this.checkBoxOpenOffice.CheckState = System.Windows.Forms.CheckState.Unchecked; }

            ThisAddIn.plantillaConfiguracion.TryGetValue("fileType-MM", out valor);
            if (valor != null && valor.ToLower().Contains("true")) { this.checkBoxMultimedia.CheckState = System.Windows.Forms.CheckState.Checked; }
            else { this.checkBoxMultimedia.CheckState = System.Windows.Forms.CheckState.Unchecked; }

            ThisAddIn.plantillaConfiguracion.TryGetValue("fileType-ZIP", out valor);
            if (valor != null && valor.ToLower().Contains("true")) { this.checkBoxZIP.CheckState = System.Windows.Forms.CheckState.Checked; }
            else { this.checkBoxZIP.CheckState = System.Windows.Forms.CheckState.Unchecked; }

            ThisAddIn.plantillaConfiguracion.TryGetValue("keyWordsAlert", out valor);
            // TryGetValue leaves null for a missing key. Assigning null to TextBox.Text shows an
            // empty box.
            this.inputKeyWordsAlert.Text = valor;

            ThisAddIn.plantillaConfiguracion.TryGetValue("excluded-Domains", out valor);
            this.textBoxExcludedDomains.Text = valor;

            ThisAddIn.plantillaConfiguracion.TryGetValue("removeAllMetadata", out valor);
            // The Click handlers are called directly with null EventArgs, so the tab state and
            // radio selection follow the saved mode. Each handler already calls
            // muestraValoresPlantilla itself, so the call on the next line loads the same fields a
            // second time.
            if (valor != null && valor.ToLower().Contains("true"))
            {
                this.radioButtonRemoveAll_Click(this.radioButtonRemoveAll, null);
                muestraValoresPlantilla(true); // La siguente llamada en Gui, pasar los valores en blanco
            }
            else
            {
                this.radioButtonCustom_Click(this.radioButtonCustom, null);
                muestraValoresPlantilla(false);
            }
        }

        /// <summary>
        /// With true, every metadata text box and numeric box is blanked and the three remove-date
        /// boxes are unticked. With false, they are filled from the shared configuration. Any
        /// exception, such as a date in an unexpected pattern, is shown in one message box. Filling
        /// stops at that field, and the fields after it keep their previous contents.
        /// </summary>
        private void muestraValoresPlantilla(bool inicializa)
        {
            String valor = "";
            try
            {
                if (inicializa) // PASAR VALORES EN BLANCO O TICK DE DATES...
                {
                    this.textBoxTitle.Text = valor;
                    this.textBoxSubject.Text = valor;
                    this.textBoxAuthor.Text = valor;
                    this.textBoxKeywords.Text = valor;
                    this.textBoxCreator.Text = valor;
                    this.textBoxProducer.Text = valor;
                    this.textBoxCategory.Text = valor;
                    this.textBoxComments.Text = valor;
                    this.textBoxStatus.Text = valor;
                    this.textBoxLastModifiedBy.Text = valor;
                    this.textBoxContentType.Text = valor;
                    this.textBoxCompany.Text = valor;
                    this.textBoxTemplate.Text = valor;
                    this.textBoxManager.Text = valor;
                    this.textBoxApplication.Text = valor;
                    this.textBoxLastPrintedBy.Text = valor;
                    // Unticking these boxes raises their CheckedChanged handlers, which re-enable
                    // the date pickers.
                    this.checkBoxRemoveCreationDate.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    this.checkBoxRemoveModDate.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    this.checkBoxRemovePrintedDate.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    this.numericUpDownRevNumber.Text = valor;
                    this.numericUpDownEditTime.Text = valor;
                }
                else
                {
                    ThisAddIn.plantillaConfiguracion.TryGetValue("title", out valor);
                    this.textBoxTitle.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("subject", out valor);
                    this.textBoxSubject.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("author", out valor);
                    this.textBoxAuthor.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("keywords", out valor);
                    this.textBoxKeywords.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("creator", out valor);
                    this.textBoxCreator.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("producer", out valor);
                    this.textBoxProducer.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("category", out valor);
                    this.textBoxCategory.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("comments", out valor);
                    this.textBoxComments.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("status", out valor);
                    this.textBoxStatus.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("lastModifiedBy", out valor);
                    this.textBoxLastModifiedBy.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("contentType", out valor);
                    this.textBoxContentType.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("company", out valor);
                    this.textBoxCompany.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("template", out valor);
                    this.textBoxTemplate.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("manager", out valor);
                    this.textBoxManager.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("application", out valor);
                    this.textBoxApplication.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("lastPrintedBy", out valor);
                    this.textBoxLastPrintedBy.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("creationDate", out valor);
                    // A missing value, or one shorter than two characters such as the empty string
                    // rellenaDict writes for a removed date, ticks the remove box and disables the
                    // picker.
                    if (valor == null || valor.Length < 2)
                    {
                        this.checkBoxRemoveCreationDate.CheckState = System.Windows.Forms.CheckState.Checked;
                        this.dateTimeCreation.Enabled = false;
                    }
                    else
                    {
                        this.checkBoxRemoveCreationDate.CheckState = System.Windows.Forms.CheckState.Unchecked;
                        this.dateTimeCreation.Enabled = true;
                        // ParseExact needs exactly the pattern and invariant culture that
                        // rellenaDict writes. Any other text throws FormatException, and the catch
                        // below reports it.
                        this.dateTimeCreation.Value = System.DateTime.ParseExact(valor, "dd/MM/yyyy, HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    ThisAddIn.plantillaConfiguracion.TryGetValue("modificationDate", out valor);
                    if (valor == null || valor.Length < 2)
                    {
                        this.checkBoxRemoveModDate.CheckState = System.Windows.Forms.CheckState.Checked;
                        this.dateTimeModification.Enabled = false;
                    }
                    else
                    {
                        this.checkBoxRemoveModDate.CheckState = System.Windows.Forms.CheckState.Unchecked;
                        this.dateTimeModification.Enabled = true;
                        this.dateTimeModification.Value = System.DateTime.ParseExact(valor, "dd/MM/yyyy, HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    ThisAddIn.plantillaConfiguracion.TryGetValue("lastPrintedDate", out valor);
                    if (valor == null || valor.Length < 2)
                    {
                        this.checkBoxRemovePrintedDate.CheckState = System.Windows.Forms.CheckState.Checked;
                        this.dateTimeLastPrintedDate.Enabled = false;
                    }
                    else
                    {
                        this.checkBoxRemovePrintedDate.CheckState = System.Windows.Forms.CheckState.Unchecked;
                        this.dateTimeLastPrintedDate.Enabled = true;
                        this.dateTimeLastPrintedDate.Value = System.DateTime.ParseExact(valor, "dd/MM/yyyy, HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    }

                    ThisAddIn.plantillaConfiguracion.TryGetValue("revisionNumber", out valor);
                    // Assigns the stored text to the control's display. A null from a missing key
                    // shows an empty field.
                    this.numericUpDownRevNumber.Text = valor;
                    ThisAddIn.plantillaConfiguracion.TryGetValue("editionTotalTime", out valor);
                    this.numericUpDownEditTime.Text = valor;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ThisAddIn.res_mananager.GetString("OcurrioEsteError") + " " + ex.Message, "MetaClean for Outlook", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }        

        /// <summary>
        /// Each action label swaps between a normal and a highlighted image resource as the mouse
        /// enters and leaves, giving hover feedback.
        /// </summary>
        private void labelSalir_MouseLeave(object sender, EventArgs e)
        {
            this.labelSalir.Image = MetaCleanForOutlook.Properties.Resources.atras;
        }

        private void labelSaveConfig_MouseEnter(object sender, EventArgs e)
        {
            this.labelSaveConfig.Image = MetaCleanForOutlook.Properties.Resources.save4;
        }

        private void labelSalir_MouseEnter(object sender, EventArgs e)
        {
            this.labelSalir.Image = MetaCleanForOutlook.Properties.Resources.atrasOver;
        }

        private void labelSaveConfig_MouseLeave(object sender, EventArgs e)
        {
            this.labelSaveConfig.Image = MetaCleanForOutlook.Properties.Resources.save3;
        }

        /// <summary>
        /// For non-trial licences the label acts as an update button, so it gets the update images.
        /// These are set through Globals.ThisAddIn.formularioConfiguracion and not through this.
        /// Trial licences get the cart images on this form's own label. The same case-insensitive
        /// "trial" test decides the click's behaviour.
        /// </summary>
        private void labelComprar_MouseEnter(object sender, EventArgs e)
        {
            if (!ThisAddIn.versionLicencia.ToLower().Contains("trial"))
                Globals.ThisAddIn.formularioConfiguracion.labelComprar.Image = MetaCleanForOutlook.Properties.Resources.updateOver;
            else
                this.labelComprar.Image = MetaCleanForOutlook.Properties.Resources.carrito2;
        }

        private void labelComprar_MouseLeave(object sender, EventArgs e)
        {
            if (!ThisAddIn.versionLicencia.ToLower().Contains("trial"))
                Globals.ThisAddIn.formularioConfiguracion.labelComprar.Image = MetaCleanForOutlook.Properties.Resources.update;
            else
                this.labelComprar.Image = MetaCleanForOutlook.Properties.Resources.carrito;
        }

        /// <summary>
        /// The same "=" filter is attached to all sixteen metadata text boxes. A typed "=" is
        /// dropped and a warning shown, and every other key passes through. KeyPress sees only
        /// typed characters, so pasted text is checked again in labelSaveConfig_Click. The
        /// keyword-alert and excluded-domain boxes have no such handler.
        /// </summary>
        private void textBoxTitle_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxSubject_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxAuthor_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxKeywords_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxCreator_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxProducer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxCategory_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxComments_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxStatus_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxLastModifiedBy_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxContentType_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxCompany_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxTemplate_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxManager_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxApplication_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxLastPrintedBy_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString().Equals("="))
            {
                e.Handled = true; // Tell "Windows" that you handled it so it doesn't let it be
                MessageBox.Show(ThisAddIn.res_mananager.GetString("CaracterNoPermitido1"), ThisAddIn.res_mananager.GetString("CaracterNoPermitido_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void checkBoxPDF_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When PDF, Microsoft Office, Open Office and Multimedia are all unticked, shows a
        /// message, checks the OFF radio button and returns true. ZIP and signed PDF are not part
        /// of the test, so only ZIP ticked still counts as all off. Setting Checked does not raise
        /// the OFF button's Click, so the groups stay enabled.
        /// </summary>
        private bool todosDesactivados()
        {
            if (!this.checkBoxPDF.Checked && !this.checkBoxMicrosoftOffice.Checked && !this.checkBoxOpenOffice.Checked && !this.checkBoxMultimedia.Checked)
            {
                MessageBox.Show(ThisAddIn.res_mananager.GetString("MetaCleanPluginOff"), ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                radioButtonMetaCleanOFF.Checked = true;
                return true;
            }

            return false;
        }

        private void checkBoxMicrosoftOffice_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxOpenOffice_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxMultimedia_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxPDF_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxMicrosoftOffice_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxOpenOffice_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxMultimedia_CheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Unticking PDF also unticks signed PDF. This pairs with checkBoxPdfSigned_Click, which
        /// ticks PDF, so signed PDF is never left ticked without PDF.
        /// </summary>
        private void checkBoxPDF_Click(object sender, EventArgs e)
        {
            if (!checkBoxPDF.Checked) { checkBoxPdfSigned.Checked = false; }
            todosDesactivados();
        }

        private void checkBoxMicrosoftOffice_Click(object sender, EventArgs e)
        {
            todosDesactivados();
        }

        private void checkBoxOpenOffice_Click(object sender, EventArgs e)
        {
            todosDesactivados();
        }

        private void checkBoxMultimedia_Click(object sender, EventArgs e)
        {
            todosDesactivados();
        }

        private void checkBoxZIP_Click(object sender, EventArgs e)
        {
            todosDesactivados();
        }

        private void ConfigMetaClean_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Re-enables the file-type and mode groups and the save label, and resets the mode to
        /// RemoveAll with the tab disabled. File-type boxes are left as they are, so after an OFF
        /// click they may all still be unticked. Setting Checked on RemoveAll raises only
        /// CheckedChanged, not Click, so the template fields are not blanked here.
        /// </summary>
        private void radioButtonMetaCleanON_Click(object sender, System.EventArgs e)
        {
            groupBoxFileType.Enabled = true;
            groupBoxMetadataOptions.Enabled = true;
            radioButtonRemoveAll.Checked = true;
            tabControlPlantilla.Enabled = false;
            labelSaveConfig.Enabled = true;
        }

        private void radioButtonMetaCleanOFF_Click(object sender, EventArgs e)
        {
            // Disables the editing groups and clears all six file-type boxes. The save label stays
            // enabled, so the off state can still be stored.
            groupBoxFileType.Enabled = false;
            groupBoxMetadataOptions.Enabled = false;
            this.tabControlPlantilla.Enabled = false;
            this.checkBoxPDF.Checked = false;
            this.checkBoxPdfSigned.Checked = false;
            this.checkBoxMicrosoftOffice.Checked = false;
            this.checkBoxOpenOffice.Checked = false;
            this.checkBoxMultimedia.Checked = false;
            this.checkBoxZIP.Checked = false;
        }

        /// <summary>
        /// Enables the tab, loads the stored values into it, then selects Custom. Because the
        /// values come from the shared configuration, unsaved edits in the boxes are replaced. A
        /// call from another thread re-enters through Invoke on the UI thread.
        /// </summary>
        private void radioButtonCustom_Click(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                LlamarFuncionDelegada delegado = new LlamarFuncionDelegada(radioButtonCustom_Click);
                this.Invoke(delegado, new object[] { sender, e });
            }
            else
            {
                tabControlPlantilla.Enabled = true;
                muestraValoresPlantilla(false);
                radioButtonCustom.Checked = true;
            }
        }

        /// <summary>
        /// Disables the tab and blanks every field, so a later rellenaDict stores empty text and
        /// empty dates. A call from another thread is passed to radioButtonCustom_Click on the UI
        /// thread.
        /// </summary>
        private void radioButtonRemoveAll_Click(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                LlamarFuncionDelegada delegado = new LlamarFuncionDelegada(radioButtonCustom_Click);
                this.Invoke(delegado, new object[] { sender, e });
            }
            else
            {
                tabControlPlantilla.Enabled = false;
                muestraValoresPlantilla(true);
                radioButtonRemoveAll.Checked = true;
            }
        }

        private void checkBoxPdfSigned_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxPdfSigned_Click(object sender, EventArgs e)
        {
            // Ticking signed PDF forces PDF on. Unticking it leaves PDF unchanged.
            if(checkBoxPdfSigned.Checked)
            {
                this.checkBoxPDF.Checked = true;
            }
        }
    }
}
