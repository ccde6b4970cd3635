/*
 * Shows a borderless progress window while a background worker starts an external process and
 * reads its standard output line by line. Each line is either logged as an error or matched
 * against the mail's attachments by file name: a plain success swaps the attachment for the file
 * of the same name in the temp folder, and a DLP or track-changes result records the name and a
 * warning. Progress reports move the bar and set the file name in the status label. On completion
 * the lists and the warning text go to Globals.ThisAddIn and the form closes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;

using Outlook = Microsoft.Office.Interop.Outlook;

namespace MetaCleanForOutlook
{
    public partial class Loading : Form
    {
        // Declare the background worker,                                      
        // make it a Class member.                                             
        BackgroundWorker m_oWorker;
        /// <summary>
        /// Started in DoWork; reading StandardOutput needs a StartInfo that redirects standard
        /// output with UseShellExecute false, or it throws.
        /// </summary>
        Process proc;

        /// <summary>
        /// Used only for the bar's range and for the names in the status label, which are matched
        /// to progress by position, not by what the output lines say.
        /// </summary>
        string[] ficherosAdjuntos;
        List<string> MSOFileListTrackChangesOrComments;
        List<string> DLP_FileList;
        Outlook.MailItem email;
        /// <summary>
        /// Built up during the run and handed to Globals.ThisAddIn whatever the outcome, while the
        /// two lists are handed over only on a clean finish.
        /// </summary>
        string errores = "";
        /// <summary>
        /// Builds only the controls and starts no worker, so the window shows its text until some
        /// other code closes it.
        /// </summary>
        public Loading()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Processing starts during construction because the worker is launched at the end, and
        /// ficheros must not be null since its Length sets the bar's range.
        /// </summary>
        public Loading(Process p, string mensaje, string[] ficheros, Outlook.MailItem email)
        {
            InitializeComponent();

            m_oWorker = new BackgroundWorker();
            m_oWorker.DoWork += new DoWorkEventHandler(m_oWorker_DoWork);
            m_oWorker.ProgressChanged += new ProgressChangedEventHandler(m_oWorker_ProgressChanged);
            m_oWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_oWorker_RunWorkerCompleted);
            m_oWorker.WorkerReportsProgress = true;
            m_oWorker.WorkerSupportsCancellation = true;

            proc = p;
            this.labelMensajeVentana.Text = mensaje;
            this.ficherosAdjuntos = ficheros;
            MSOFileListTrackChangesOrComments = new List<string>();
            DLP_FileList = new List<string>();
            errores = "";
            this.email = email;

            // One step for the report made before the process starts plus one per file: three
            // files give Maximum 4, reached after the third output line.
            this.progressBar.Maximum = ficheros.Length + 1;
            m_oWorker.RunWorkerAsync();
        }

        private void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled) lblStatus.Text = "Task Cancelled.";
            else if (e.Error != null)
                lblStatus.Text = "Error while performing background operation.";
            else
            {
                lblStatus.Text = "Task Completed...";
                Globals.ThisAddIn.MicrosoftOfficeFileListProcess = this.MSOFileListTrackChangesOrComments;
                Globals.ThisAddIn.DLPFileList = this.DLP_FileList;
                Thread.Sleep(100);
            }

            Globals.ThisAddIn.erroresProcesoFichero = errores;
            this.Close();
        }

        private void m_oWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Every output line, separator lines included, raises the count, and a Value above
            // Maximum would throw, so reports past Maximum leave the bar where it is.
            if (e.ProgressPercentage <= progressBar.Maximum)
            {
                progressBar.Value = e.ProgressPercentage;
            }

            // A 50-character file name is shown as its first 40 characters followed by "...".
            const int limiteNombre = 40;

            // Value 1 shows ficherosAdjuntos[0]; at Value equal to the file count plus one no name
            // is shown.
            if (progressBar.Value - 1 < ficherosAdjuntos.Length)
            {
                string nombre = System.IO.Path.GetFileName(ficherosAdjuntos[(progressBar.Value - 1)]);
                if (nombre.Length > limiteNombre) nombre = nombre.Substring(0, limiteNombre) + "...";
                lblStatus.Text = ThisAddIn.res_mananager.GetString("MensajeProcesandoFichero") + " " + nombre;
            }
        }

        private void m_oWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reported as 1 before the process runs, so the label names the first file while it is
            // processed, and each output line then adds one.
            int progress = 1;
            string line = "";

            m_oWorker.ReportProgress(progress);

            proc.Start();

            while (!proc.StandardOutput.EndOfStream)
            {
                line = proc.StandardOutput.ReadLine();
                // Turns the line back into bytes with the system default code page and decodes
                // those bytes as UTF-8.
                line = Encoding.UTF8.GetString(Encoding.Default.GetBytes(line));
                progress++;
                m_oWorker.ReportProgress(progress);

                // A line is an error only if it is longer than 10 characters, is not a dashed
                // separator and lacks " :::: Successful"; DLP-warning lines contain that text, so
                // they reach the attachment branch, as do short and separator lines, which match
                // no attachment.
                if (line != null && line.Length > 10 && !line.StartsWith("---------------") && !line.Contains(" :::: Successful"))
                {
                    ThisAddIn.Log.Error("Error al procesar el fichero :::: " + line + " :::: Usuario :::: " + ThisAddIn.userLogged + " :::: Result :::: Fail");
                    errores = errores + line + Environment.NewLine + Environment.NewLine;
                }
                else
                {
                    try
                    {
                        Outlook.Attachments attachments = email.Attachments;
                        if (attachments != null)
                        {
                            // Outlook collections are indexed from 1, so the loop runs from Count
                            // down to 1 and stops at the first attachment the line names.
                            for (int i = attachments.Count; i > 0; i--)
                            {
                                var adjunto = attachments[i];
                                string nombreAdjunto = adjunto.FileName;
                                if (adjunto != null)
                                {
                                    // This must be tested before the plain success case, because
                                    // "SuccessfulDlpWarning" also contains "Successful". A flagged
                                    // attachment is left as it is. The name is matched from the
                                    // ": " before it, so "a.docx" does not match "copy-a.docx".
                                    if (line.Contains(": " + nombreAdjunto + " :::: SuccessfulDlpWarning"))
                                    {
                                        ThisAddIn.Log.Warn("Alerta DLP activada para el fichero :::: " + nombreAdjunto + " :::: Usuario :::: " + ThisAddIn.userLogged);
                                        DLP_FileList.Add(nombreAdjunto);
                                        errores = errores + ThisAddIn.res_mananager.GetString("AvisoSobreFichero").Replace("XXX", nombreAdjunto) + Environment.NewLine + ThisAddIn.res_mananager.GetString("MensajeAlertaDLP") + Environment.NewLine + Environment.NewLine;
                                        // Released here because break skips the release at the end
                                        // of the loop body.
                                        Marshal.ReleaseComObject(adjunto);
                                        break;
                                    }

                                    else if (line.Contains(": " + nombreAdjunto + " :::: Successful"))
                                    {
                                        // The processed copy is expected in the user's temp folder
                                        // under the original name, because that path is what gets
                                        // attached after the original is deleted.
                                        adjunto.Delete();
                                        string fileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), nombreAdjunto);
                                        Marshal.ReleaseComObject(attachments.Add(fileName));
                                        ThisAddIn.Log.Debug("Quito el fichero adjunto :::: " + nombreAdjunto + " :::: Adjunto el fichero procesado: " + fileName);
                                        ThisAddIn.Log.Info(ThisAddIn.res_mananager.GetString("FicheroProcesadoCorrectamente").Replace("XXX", nombreAdjunto));
                                        if(ThisAddIn.showWarningsTrackChangesMSDocuments)
                                        {
                                            // A "SuccessfulControlCambiosComentariosActivo" line
                                            // also contains "SuccessfulControlCambios", so it
                                            // passes here and the next lines pick the combined
                                            // message; "SuccessfulControlComentarios" picks the
                                            // comments message, and any other match keeps the
                                            // track-changes one.
                                            if (line.Contains(" :::: SuccessfulControlCambios") || line.Contains(" :::: SuccessfulControlComentarios"))
                                            {
                                                string mensaje = ThisAddIn.res_mananager.GetString("MensajeControlCambiosActivo");
                                                if (line.Contains(" :::: SuccessfulControlCambiosComentariosActivo")) mensaje = ThisAddIn.res_mananager.GetString("MensajeControlCambiosComentariosActivo");
                                                else if (line.Contains(" :::: SuccessfulControlComentarios")) mensaje = ThisAddIn.res_mananager.GetString("MensajeControlComentariosActivo");
                                                MSOFileListTrackChangesOrComments.Add(nombreAdjunto);
                                                errores = errores + ThisAddIn.res_mananager.GetString("AvisoSobreFichero").Replace("XXX", nombreAdjunto) + Environment.NewLine + mensaje + Environment.NewLine + Environment.NewLine;
                                            }
                                        }
                                        Marshal.ReleaseComObject(adjunto);
                                        break;

                                    }
                                }
                                Marshal.ReleaseComObject(adjunto);

                            }
                            Marshal.ReleaseComObject(attachments);
                        }
                    }
                    catch (Exception eAdjunto)
                    {
                        // A failure while handling the attachments for one line shows a message
                        // box and the loop goes on with the next output line.
                        MessageBox.Show("Error in attaching the processed file :::: " + eAdjunto.Message, "Attaching Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        public void Mensaje(string msg)
        {
            labelMensajeVentana.Text = msg;
        }
    }
}
