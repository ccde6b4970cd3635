using System;
using System.ComponentModel;
using System.Linq;
using System.Timers;

namespace MetaCleanForOutlook.Utils
{
    public class PeriodicTaskGetMetadataTemplate
    {
        // Backgroud worker for async download of the metadata template
        public BackgroundWorker worker;
        // Timer to launch the background worker to execute task
        public System.Timers.Timer timer;

        // Proxy WebProxy object
        private System.Net.WebProxy myProxy = new System.Net.WebProxy();

        public PeriodicTaskGetMetadataTemplate(double interval)
        {
            // Create background worker attributes
            // Ini background worker
            worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            // delegado para el evento DoWork de Background
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            // delegado para el evento RunWorkerCompleted de Background
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // Define the function to excut in each time interval
            timer = new System.Timers.Timer(interval);
            // AutoReset keeps the timer firing every interval until stopped; the first download
            // happens only after one full interval, not at construction.
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.AutoReset = true;
            timer.Start();
            // Prevent the Timer object to activate the GC, for more info see:
            // http://msdn.microsoft.com/es-es/library/system.timers.timer%28v=vs.80%29.aspx
            GC.KeepAlive(timer);
        }

        /// <summary>
        /// Runs on a thread-pool thread each interval; an elapsed tick that finds the previous
        /// download still running is skipped and logged rather than queued, so at most one download
        /// is in flight.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Check if background worker is busy
            if(!worker.IsBusy)
            {
                // IsBusy and RunWorkerAsync are not one atomic step; two ticks racing here can
                // both pass the check, and the second call then throws InvalidOperationException.
                worker.RunWorkerAsync();
            }
            else
            {
                // background worker is busy
                ThisAddIn.Log.Warn("El proceso de peticion de plantilla de metadatos al Servidor DashBoard está en proceso, se cancela la peticion...");
            }
        }

        /// <summary>
        /// Declared async but contains no await, so it runs synchronously on the worker thread and
        /// the worker reports completion only after the download and save have finished.
        /// </summary>
        private async void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Check if user cancelled the async task
            if (((BackgroundWorker)sender).CancellationPending)
            {
                ThisAddIn.Log.Warn("Se ha cancelado la peticion de plantilla de metadatos al Servidor DashBoard");
                // Cancell the async task to execute
                e.Cancel = true;
            }
            else
            {
                if(ThisAddIn.dashboardUrlConnection!=null && ThisAddIn.dashboardUrlConnection.Length >= 8)
                {
                    // connection to Dashboard ok
                    ThisAddIn.Log.Debug("Conexion al Dashboard establecida, procedemos a descargar la plantilla de Metadatos");
                    try
                    {
                        using (var client = new System.Net.WebClient())
                        {
                            // get user name without domain part
                            string myUserName = Globals.ThisAddIn.tools.getUserName();
                            if(myUserName!=null && myUserName.Length >0 && myUserName.Split('\\').Length >= 2)
                            {
                                int pos = myUserName.Split('\\').Length - 1;
                                myUserName = myUserName.Split('\\')[pos];
                            }
                            // generate template download url
                            string urlConnection = ThisAddIn.dashboardUrlConnection +
                                "?computerName=" + System.Uri.EscapeDataString(Utils.Tools.computerName) +
                                "&userName=" + System.Uri.EscapeDataString(myUserName) +
                                "&templateName=" + Globals.ThisAddIn.templateName;

                            ThisAddIn.Log.Debug("URL para obtener la plantilla de metadatos del Dashboard: " + urlConnection);
                            // Check proxy parameters and add it
                            if (ThisAddIn.proxyURL.Trim().Length > 0)
                            {
                                // The proxy object is shared across runs and is updated in place,
                                // so a new proxy URL or credential takes effect on the next
                                // download.
                                this.myProxy.Address = new System.Uri(ThisAddIn.proxyURL.Trim());
                                this.myProxy.Credentials = new System.Net.NetworkCredential(ThisAddIn.proxyUser.Trim(), ThisAddIn.proxyPasswd.Trim());
                                client.Proxy = this.myProxy;
                            }
                            // get the metadata template file from Dashboard and parse it
                            this.Parse(System.Text.Encoding.UTF8.GetString(client.DownloadData(urlConnection)), System.Text.Encoding.UTF8, false);

                        }
                    }
                    catch(Exception ex)
                    {
                        ThisAddIn.Log.Error("Se ha producido una Excepcion al descargar de la plantilla de metadatos :::: " + ex.Message + " :::: Result :::: Fail");
                    }
                }
                else
                {
                    ThisAddIn.Log.Warn("No hay conexion con el Dashboard, cancelamos la descarga de la plantilla de metadatos :::: Result :::: Fail");
                }
            }
        }
        
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Check if user cancelled the async task
            if (e.Cancelled)
            {
                ThisAddIn.Log.Warn("Se ha cancelado el envio del fichero de Metadatos.");
            }
        }

        /// <summary>
        /// Saves the template only when its SHA-256 differs from the last one stored, so an
        /// unchanged download causes no file write. A failed save keeps the previous hash, so the
        /// same template is saved again on the next download.
        /// </summary>
        private void Parse(string json, System.Text.Encoding encoding, bool forceSyncTemplates)
        {
            string hashAnterior = ThisAddIn.metadataTemplateDashBoardSHA256;
            try
            {
                ThisAddIn.Log.Debug("Salida JSON, tamaño: " + (json != null ? json.Length : 0));
                // Check JSON result
                if (json == null || json.Length < 3)
                {
                    ThisAddIn.Log.Error("Output JSON metadata template :::: " + json + " :::: Result :::: Fail");
                    return;
                }

                // get the sha256 from json
                if (ThisAddIn.metadataTemplateDashBoardSHA256.Equals(GetHashSha256FromString(json)))
                {
                    ThisAddIn.Log.Debug("No ha cambiado la plantilla de metadatos: " + ThisAddIn.metadataTemplateConfigFile);
                }
                else
                {
                    using (System.Xml.XmlDictionaryReader data = System.Runtime.Serialization.Json.JsonReaderWriterFactory.CreateJsonReader(encoding.GetBytes(json), System.Xml.XmlDictionaryReaderQuotas.Max))
                    {
                        // assign sha256 from dashboard
                        ThisAddIn.metadataTemplateDashBoardSHA256 = GetHashSha256FromString(json);
                        // convert json output to xml string and write to local file
                        string ret = Globals.ThisAddIn.formularioConfiguracion.saveMetadataTemplate(ThisAddIn.metadataTemplateConfigFile, System.Xml.Linq.XElement.Load(data));
                        // The save reports success with the exact string "correcto"; any other
                        // non-empty value is logged as the error text.
                        if (ret.Equals("correcto"))
                        {
                            // updated
                            if (ThisAddIn.metadataTemplateDashBoardSHA256.Length > 5 || forceSyncTemplates)
                                ThisAddIn.Log.Info("Plantilla de metadatos actualizada: " + ThisAddIn.metadataTemplateConfigFile);
                            else
                                ThisAddIn.Log.Debug("Plantilla de metadatos actualizada: " + ThisAddIn.metadataTemplateConfigFile);
                        }
                        else
                        {
                            // Error in save xml to file
                            ThisAddIn.metadataTemplateDashBoardSHA256 = hashAnterior;
                            if (ret != null && ret.Length > 0)
                                ThisAddIn.Log.Error("Excepcion en la actualizacion de plantilla de metadatos desde el Dashboard :::: " + ret + " :::: " + ThisAddIn.metadataTemplateConfigFile + " :::: Result :::: Fail");
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                ThisAddIn.metadataTemplateDashBoardSHA256 = hashAnterior;
                ThisAddIn.Log.Error("Excepcion en el parseo de la salida JSON :::: " + ex.Message + " Plantilla de metadatos Dashboard: " + ThisAddIn.metadataTemplateConfigFile + " :::: Result :::: Fail");
            }
        }

        /// <summary>
        /// Returns lowercase hex of the SHA-256 of the UTF-8 bytes, always 64 characters; for
        /// example, byte 0x0A becomes "0a".
        /// </summary>
        private string GetHashSha256FromString(string value)
        {
            var result = new System.Text.StringBuilder();
            using (var hash = System.Security.Cryptography.SHA256.Create())
            {
                Byte[] data = hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(value));
                foreach (Byte b in data)
                    result.Append(b.ToString("x2"));
            }
            return result.ToString();
        }
    }
}
