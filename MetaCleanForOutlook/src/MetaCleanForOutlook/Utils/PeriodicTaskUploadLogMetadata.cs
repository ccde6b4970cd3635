/*
 * Uploads the metadata log files that are waiting in a folder to the dashboard server on a fixed
 * timer. Each timer tick starts the background worker unless a run is still going, so only one
 * upload runs at a time. A run checks that the dashboard URL is reachable and may rotate the
 * metadata log. It then sends each file in the folder and deletes each file the server accepts.
 * Files that fail or cannot be deleted stay in the folder and are tried again on a later tick.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Timers;

namespace MetaCleanForOutlook.Utils
{
    public class PeriodicTaskUploadLogMetadata
    {
        public BackgroundWorker worker;
        public System.Timers.Timer timer;

        //Crea maximo 1 proceso de envio de metadatos escaneados
        public PeriodicTaskUploadLogMetadata(double interval)
        {
            worker = new BackgroundWorker { WorkerSupportsCancellation = true, };
            worker.DoWork += worker_DoWork;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            // System.Timers.Timer takes the interval in milliseconds, and AutoReset keeps it
            // firing every interval rather than once.
            timer = new System.Timers.Timer(interval);
            timer.Elapsed += timer_Elapsed;
            timer.AutoReset = true;
            timer.Start();
            GC.KeepAlive(timer);
        }

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A tick that arrives while a run is still going is dropped and only logged; it is not
            // queued.
            if (!worker.IsBusy)
            {
                worker.RunWorkerAsync();
            }
            else
            {
                ThisAddIn.Log.Warn("El proceso de envio de ficheros de Log de metadatos al Servidor DashBoard está en proceso, se cancela este envio...");
            }
        }

        private async void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (worker.CancellationPending)
            {
                ThisAddIn.Log.Warn("Se ha cancelado el envio de ficheros de Log al Servidor DashBoard");
                e.Cancel = true;
            }
            else
            {
                string logSubdirectory = ThisAddIn.rootPathAppCore + System.IO.Path.DirectorySeparatorChar + "MetaCleanSendLogFiles";

                if (logSubdirectory.Length > 10)
                {
                    
                    if(ThisAddIn.dashboardUrlConnection != null && ThisAddIn.dashboardUrlConnection.Length >= 8 && Tools.IsReachableUri(ThisAddIn.dashboardUrlConnection, false))     //Solo se envía si hay conexión con el Servidor Dashboard
                    {
                        ThisAddIn.Log.Debug("Comprobamos si hay ficheros de Log de Metadatos pendientes de envio.");
                        // Rotation is requested only when the previous metadata log file exists.
                        if(System.IO.File.Exists(ThisAddIn.prevMetadataLogFile))
                        {
                            Tools.forceMetadataLogRotate();
                        }

                        try
                        {
                            if (System.IO.Directory.Exists(logSubdirectory))
                            {
                                // Lists only the files directly in the folder, and every one of
                                // them is uploaded as text/plain under the form field "file".
                                string[] filesToSend = System.IO.Directory.GetFiles(logSubdirectory);
                                // Counts failures in a row, and a success resets it to 0. With F1
                                // failing, F2 succeeding and F3 to F6 failing, the count reaches 4
                                // at F6 and the run stops there; the files that were not sent stay
                                // for the next tick.
                                int errorSendingFile = 0;
                                string response = "";
                                if (filesToSend.Length > 0)
                                {
                                    ThisAddIn.Log.Debug("Número de ficheros de Log de Metadatos pendientes de envio: " + filesToSend.Length);
                                    if (Tools.IsReachableUri(ThisAddIn.dashboardUrlConnection, false))
                                    {
                                        foreach (string file in filesToSend)
                                        {
                                            ThisAddIn.Log.Debug("Enviamos los ficheros de Log de Metadatos pendientes " + file);
                                            response = Tools.HttpUploadFile(ThisAddIn.dashboardUrlConnection, file, "file", "text/plain");

                                            // A file counts as accepted only if the lowercased
                                            // response contains "log procesado correctamente".
                                            if (response.ToLower().Contains("log procesado correctamente"))
                                            {
                                                ThisAddIn.Log.Info("Fichero de metadatos enviado correctamente :::: " + file);
                                                try
                                                {
                                                    // If deletion fails the file stays in the folder and
                                                    // is uploaded again on a later run.
                                                    System.IO.File.Delete(file);
                                                }
                                                catch (Exception ex)
                                                {
                                                    ThisAddIn.Log.Error("Se ha producido un error al borrar el fichero: " + file + " :::: " + ex.Message);
                                                }
                                                errorSendingFile = 0;
                                            }
                                            else
                                            {
                                                errorSendingFile++;
                                                if (errorSendingFile > 3)
                                                {
                                                    ThisAddIn.Log.Error("Error al enviar fichero de metadatos :::: " + response + " :::: " + file + " :::: Result :::: Fail");
                                                    break;
                                                }
                                                else ThisAddIn.Log.Error("Se ha producido un error al enviar el fichero de metadatos :::: " + response + " :::: " + file + " :::: Result :::: Fail");
                                            }
                                        }
                                    }
                                    else ThisAddIn.Log.Warn("No hay conexion con el Dashboard, cancelamos el envio del fichero de Log de Metadatos :::: Result :::: Fail");
                                }
                                else
                                {
                                    ThisAddIn.Log.Info("No existen ficheros pendientes de envio.");
                                }
                            }                            
                        }
                        catch(Exception e1)
                        {
                            ThisAddIn.Log.Error("Se ha producido una Excepcion al enviar el fichero de metadatos :::: " + e1.Message + " :::: Result :::: Fail");
                        }                        
                    }
                    else ThisAddIn.Log.Warn("No hay conexion con el Dashboard, cancelamos el envio del fichero de Log de Metadatos :::: Result :::: Fail");
                }
            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Cancelled is true only when DoWork set e.Cancel after finding a cancellation pending.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled) ThisAddIn.Log.Warn("Se ha cancelado el envio del fichero de Metadatos.");
        }
    }
}
