using System;
using System.IO;
using System.Drawing;
using System.Timers;
using System.Management;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Outlook = Microsoft.Office.Interop.Outlook;
using log4net;
using log4net.Repository.Hierarchy;
using System.Linq;
using MetaCleanForOutlook.Utils;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using System.IO.Compression;

namespace MetaCleanForOutlook
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        internal Outlook.Application Application;
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        private object missing;
        public static ResourceManager res_mananager;
        public Tools.GeneralTools tools;
        public ConfigMetaClean formularioConfiguracion;
        private Loading ventanaCargando;
        private string[] ficherosAdjuntos;
        private string fileType = "";
        private string[] extensionsArray;
        private List<string> list;
        public bool reinicioOutlookPendiente = false;
        private PeriodicTaskGetMetadataTemplate tareaPlantillaMetadatos;
        private PeriodicTaskUploadLogMetadata tareaEnvioLogs;

        public string erroresProcesoFichero = "";
        public bool isPlugInOperativo = true;
        public bool canModifyTemplate = true;

        public static string[] pdfExtension = new string[] { ".pdf" };

        public static string[] microsoftExtension = new string[] { ".doc", ".dot", ".docx", ".docm", ".dotx", ".dotm", ".xls", ".xlt", ".xlsx", ".xlsm", ".xltx", ".xltm", ".xlsb", ".ppt", ".pot", ".pptx", ".pptm", ".potx", ".potm", ".ppsx", ".ppsm", ".vsd", ".rtf" };
        //
        //Listado de formatos Soportados por EXIFTool
        //https://exiftool.org/#supported
        //
        public static string[] openOfficeExtension = new string[] { ".odt", ".ods", ".odp" };

        public static string[] exifToolSupportFormat = new string[] { ".avi", ".divx", ".djvu", ".djv", ".fla", ".flv", ".la", ".ofr", ".pac", ".swf", ".wav", ".wv", ".wma", ".wmv", ".3g2", ".3gp2", ".3gp", ".3gpp", ".dvb", ".f4a", ".f4b", ".f4p", ".f4v", ".m4a", ".m4b", ".m4p", ".m4v", ".mov", ".qt", ".mp3", ".mp4", ".mqv", ".qtif", ".qti", ".qif", ".dcp", ".exv", ".gif", ".hdp", ".wdp", ".jxr", ".jp2", ".icc", ".icm", ".jpf", ".j2k", ".jpm", ".jpx", ".jpeg", ".jpg", ".jpe", ".mie", ".mos", ".mpo", ".png", ".jng", ".mng", ".psd", ".psb", ".thm", ".tiff", ".tif", ".vrd", ".ai", ".ait", ".eps", ".epsf", ".ps", ".arw", ".cr2", ".crw", ".dng", ".fff", ".ciff", ".cs1", ".erf", ".iiq", ".mef", ".mrw", ".nef", ".nrw", ".orf", ".pef", ".raf", ".raw", ".rw2", ".rwl", ".sr2", ".srw", ".x3f", ".exif", ".ind", ".indd", ".indt", ".xmp", ".3fr", ".asf", ".btf", ".dcr", ".eip", ".fpx", ".inx", ".j2c", ".jpc", ".k25", ".kdc", ".miff", ".mif", ".pict", ".pct", ".psp", ".pspimage", ".riff", ".rif", ".rwz", ".srf", ".webp", ".xcf" };

        public static string[] zipExtension = new string[] { ".zip", ".7z" };

        public static string rootPathAppCore = "";
        public static Dictionary<string, string> plantillaConfiguracion = null;
        public static bool isDebugMode = false;
        public static string versionLicencia = "";
        public static string clienteCorporativo = "";

        //
        // for DLP events
        //
        public List<string> MicrosoftOfficeFileListProcess = new List<string>();
        public List<string> DLPFileList = new List<string>();

        public bool isLicenciaCorp = false;

        public static string nombreAplicacion = "MetaClean for Outlook";
        public static string versionAplicacion = "v.3.4.4";

        public static string proxyURL = "", proxyUser = "", proxyPasswd = "";

        public static string dashboardUrlConnection = "", dashboardUrlContext = "/api/metacleanapp";

        public static double intervalCopyMetadataTemplateMilliseconds = 15 * 60 * 1000;

        public static System.Threading.Timer tareaProgramadaUploadFilesDashboard = null;

        public static System.Threading.Timer tareaProgramadaActualizaPlantillaMetas = null;

        public static string userLogged = "";

        public static string MetaCleanID = "";

        public double intervalSendLogMilliseconds = 20 * 60 * 1000; // 20 minutes
        public static log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);//{10/01/2022} Historificación de eventos

        private bool IsUpdateUrlReachable()
        {
            string url = urlActualizacionBradelix + DateTime.Now.ToString("hh.mm.ss.ffffff");
            return Utils.Tools.IsReachableUri(url, true);
        }

        public static bool metaCleanCLrunning = false;

        public static string prevMetadataLogFile = "";

        public static string metadataTemplateConfigFile = "";

        public static string metadataTemplateDashBoardSHA256 = "";

        public string templateName = "Plantilla_Outlook";

        public static bool removeRevMarks = false;

        public static bool showWarningsTrackChangesMSDocuments = true;

        public static int timeoutConexionHTTP = 30000;

        public static string dlpTags = "", emailDLP_Administrator = "";

        public string urlActualizacionBradelix              = "https://www.vendor.example/downloads/Update/metacleanForOutlookVersion.txt?time="; //11/02/2022 Notificacion de actualizaciones silenciosa sin nuevas versiones

        public System.DateTime fechaFinSuscripcion = System.DateTime.Today;

        private void Application_ItemLoad(object Item)
        {
            Outlook.ItemEvents_10_Event item = (Outlook.ItemEvents_10_Event)Item;
        }

        private void ApplicationObject_MAPILogonComplete()
        {
            MessageBox.Show("MAPILogonComplete Event");
        }

        private void Application_ItemSend(object Item, ref bool Cancel)
        {
            Outlook.MailItem item = Item as Outlook.MailItem;
            ficherosAdjuntos = null;

            if (item != null)
            {
                if(isPlugInOperativo)
                {
                    Cancel = GetAttachmentsInfo(item);
                    Marshal.ReleaseComObject(item);
                }
            }
        }
        private bool esDestinoDeConfianza(Outlook.MailItem email, string dominiosExcluidos)
        {
            string traza = "";
            try
            {
                if (dominiosExcluidos == null || dominiosExcluidos.Trim().Length <= 0)
                {
                    return false;
                }
                string[] listaDominios = dominiosExcluidos.Split(new char[1] { ',' });
                foreach (Outlook.Recipient item in email.Recipients)
                {
                    string address = item.AddressEntry.Address;
                    traza = address;
                    if (address != null && address.Trim().Length > 0)
                    {
                        string[] partesDireccion = address.Split(new char[1] { '@' });
                        if (partesDireccion != null && partesDireccion.Length == 2 && partesDireccion[1].Length > 0)
                        {
                            string dominio = partesDireccion[1].Trim();
                            bool esDominioExcluido = false;
                            traza = traza + " :::: Destino :::: " + dominio + " :::: " + listaDominios.Length;
                            for (int j = 0; j < listaDominios.Length; j++)
                            {
                                traza = traza + " :::: Iteracion :::: " + j;
                                if (listaDominios[j] != null && listaDominios[j].Trim().Length > 0 && listaDominios[j].Trim().Equals(dominio, StringComparison.OrdinalIgnoreCase))
                                {
                                    esDominioExcluido = true;
                                    break;
                                }
                            }
                            if (!esDominioExcluido)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error in the management of email accounts: " + ex.Message + " :::: " + traza + " :::: Result :::: Fail");
                return false;
            }
            return true;
        }

        private bool GetAttachmentsInfo(Outlook.MailItem email)
        {
            string ficherosProcesar = "";
            string[] separador = new string[1] { ":>separador:::" };
            Outlook.Attachments attachments = null;
            string value;
            int numAdjuntos = 0;

            try
            {
                //It is evaluated whether the MetaClean process is set to manual management
                plantillaConfiguracion.TryGetValue("MetaCleanPower", out value);
                if (value.ToLower().Contains("false"))
                {
                    return false;
                }

                //We get the attachment list
                attachments = email.Attachments;

                if (attachments != null)
                {
                    plantillaConfiguracion.TryGetValue("excluded-Domains", out value);
                    numAdjuntos = attachments.Count;
                    if (attachments.Count > 0 && !esDestinoDeConfianza(email, value))
                    {
                        fileType = ExtensionesFichero();
                        
                        Log.Debug("Número de ficheros adjuntos: " + attachments.Count);
                        for (int i = attachments.Count; i > 0; i--)
                        {
                            try
                            {
                                if (attachments.Count < i)
                                {
                                    Log.Error("Elemento fuera de indice, mailAttachments.Count: " + attachments.Count + " :::: <i> :::: " + i + " :::: Result :::: Fail");
                                    continue;
                                }
                                if (attachments[i] == null)
                                {
                                    Log.Info("Elemento <i>: " + i + " :::: Fichero: " + attachments[i]);
                                    continue;
                                }
                                Log.Debug("Elemento <i>: " + i + " :::: Fichero: " + attachments[i].FileName);

                                Outlook.Attachment attachment = attachments[i];
                                string extension = System.IO.Path.GetExtension(attachment.FileName);

                                if (attachment != null && attachment.Size > 0 && extensionsArray.Any(extension.ToLower().Equals))
                                {
                                    if (IsFileReadOnly(attachment.FileName))
                                    {
                                        if (MessageBox.Show(res_mananager.GetString("FicheroConContrasena").Replace("XXX", attachment.FileName), res_mananager.GetString("TituloVentanaWarnings"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                        {
                                            Marshal.ReleaseComObject(attachment);
                                            Marshal.ReleaseComObject(attachments);
                                            return true;
                                        }
                                    }
                                    else if (!IsFileNameInTempFolder(attachment.FileName))
                                    {
                                        Log.Error("Nombre de fichero adjunto no valido: " + attachment.FileName + " :::: Result :::: Fail");
                                    }
                                    else
                                    {
                                        Log.Debug("Anotacion de fichero para procesamiento: " + attachment.FileName);
                                        string rutaTemporal = Path.Combine(Path.GetTempPath(), attachment.FileName);

                                        //First we check if it already exists and in this case we must delete it
                                        if (File.Exists(rutaTemporal))
                                        {
                                            try
                                            {
                                                File.SetAttributes(rutaTemporal, FileAttributes.Normal);
                                                File.Delete(rutaTemporal);
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(res_mananager.GetString("ExisteFicheroDestinoBloqueado").Replace("XXX", rutaTemporal) + " :::: " + ex.Message, res_mananager.GetString("TituloVentanaWarnings"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                            }
                                        }
                                        attachment.SaveAsFile(rutaTemporal);
                                        File.SetAttributes(rutaTemporal, FileAttributes.Normal);
                                        ficherosProcesar = ficherosProcesar + attachment.FileName + separador[0];
                                        Log.Debug("Listado de ficheros para procesamiento: " + ficherosProcesar);
                                    }
                                }
                                else
                                {
                                    if (attachment.Size == 0)
                                    {
                                        Log.Debug("Fichero tamaño 0 (fichero de firma): " + attachment.FileName);
                                    }
                                    else
                                    {
                                        Log.Debug("Fichero no cumple condiciones de procesamiento: " + attachment.FileName);
                                    }
                                }
                                Marshal.ReleaseComObject(attachment);
                            }
                            catch (Exception ex)
                            {
                                Log.Error("Error al recorrer los ficheros adjuntos, valor de iteracion <i>: " + i + " Texto error: " + ex.Message + " :::: Result :::: Fail");
                                if (MessageBox.Show(res_mananager.GetString("ErrorEnFicherosAdjuntos").Replace("XXX", ex.Message), res_mananager.GetString("TituloVentanaWarnings"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    Marshal.ReleaseComObject(attachments);
                                    return true;
                                }
                            }
                        }
                    }
                    Marshal.ReleaseComObject(attachments);
                }
                if (ficherosProcesar.Length > 4)
                {
                    ficherosAdjuntos = ficherosProcesar.Split(separador, StringSplitOptions.RemoveEmptyEntries);
                    Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tempZipMCCL_x"));
                    return !LanzaMetaCleanCorrecto(ficherosAdjuntos, email);
                }

                if(numAdjuntos < 1)
                {
                    plantillaConfiguracion.TryGetValue("keyWordsAlert", out value);
                    if(value != null && value.Length > 0)
                    {
                        if (email.Body != null && email.Body.Length > 0)
                        {
                            string patronPlusRegexTo = "(" + value.Replace(",", "|") + ")";

                            using (StringReader reader = new StringReader(email.Body))
                            {
                                string line;
                                bool tieneFrom = false, tieneTo = false, tieneSubject = false, tieneSent = false;
                                while ((line = reader.ReadLine()) != null)
                                {
                                    //
                                    // Si ya hay un probable Espacio de encabezado reenviado no seguimos iteramos por las lineas del cuerpo del mensaje
                                    //
                                    if (tieneFrom && tieneTo && tieneSubject && tieneSent)
                                        break;

                                     //
                                     // COmprobamos si hay un espacio de cabecera reenviado
                                     //
                                    if (line.ToLower().Contains("de:") || line.ToLower().Contains("from:"))
                                    {
                                        if(line.ToLower().Contains("@"))
                                        {
                                            tieneFrom = true;
                                            continue;
                                        }
                                    }
                                    if (line.ToLower().Contains("para:") || line.ToLower().Contains("to:"))
                                    {
                                        if(line.ToLower().Contains("@"))
                                        {
                                            tieneTo = true;
                                            continue;
                                        }
                                    }
                                    if (line.ToLower().Contains("asunto:") || line.ToLower().Contains("subject:"))
                                    {
                                        tieneSubject = true;
                                        continue;
                                    }
                                    if (line.ToLower().Contains("enviado el:") || line.ToLower().Contains("sent:"))
                                    {
                                        tieneSent = true;
                                        continue;
                                    }

                                    //
                                    // Comprobamos probales palabras clave
                                    //
                                    if (Regex.IsMatch(line, patronPlusRegexTo, RegexOptions.IgnoreCase))
                                    {
                                        if (MessageBox.Show(res_mananager.GetString("AvisoOlvidoFicherosAdjuntos"), res_mananager.GetString("TituloVentanaWarnings"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                        {
                                            return true;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(res_mananager.GetString("ErrorGestionFicherosAdjuntos").Replace("XXX", ex.Message), res_mananager.GetString("TituloVentanaWarnings"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return true;
            }
        }
#pragma warning disable CA1031 // Do not catch general exception types
        public static bool IsFileReadOnly(string FileName)
        {
            FileInfo fileInfo = new FileInfo(FileName);
            return fileInfo.IsReadOnly && fileInfo.Exists;
        }
#pragma warning restore CA1031 // Do not catch general exception types
        private static bool IsFileNameInTempFolder(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || Path.IsPathRooted(fileName) || Path.GetFileName(fileName) != fileName)
            {
                return false;
            }
            string basePath = Path.GetFullPath(Path.GetTempPath()).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            return string.Equals(Path.GetDirectoryName(fullPath), basePath, StringComparison.OrdinalIgnoreCase);
        }
        private bool LanzaMetaCleanCorrecto(string[] ficherosAdjuntos, Outlook.MailItem email)
        {
            string fileName = $@"{rootPathAppCore}\MetaCleanMail.exe";

            MicrosoftOfficeFileListProcess.Clear();
            DLPFileList.Clear();

            try
            {
                if (fileName.Length > 4 && ficherosAdjuntos.Length != 0 && new FileInfo(fileName).Exists)
                {
                    metaCleanCLrunning = true;

                    //
                    // Cuando se tiene una licencia TRIAL para Outlook no acaba de controlarse que el plugin deje de funcionar al expirar el periodo de pruebas sin haber licencia corporativa
                    //
                    if (tools.isTrial && isLicenciaCorp && tools.licenciaTrialExpirada("MetaClean for Outlook"))
                    {
                        isPlugInOperativo = false;
                        
                        MessageBox.Show(res_mananager.GetString("TrialLicenseExpired"), res_mananager.GetString("TrialLicenseExpired_Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        Dictionary<string, string> keyValuesParameters = new Dictionary<string, string>();
                        keyValuesParameters.Add("MetaCleanPower", "False");
                        formularioConfiguracion.SetCustomProperties(keyValuesParameters, false);

                        return false;
                    }

                    string valor = "";
                    string metadataProto = "template-mail";
                    string titleText = res_mananager.GetString("AplicandoPlantillaMetadatos_Title");

                    plantillaConfiguracion.TryGetValue("removeAllMetadata", out valor);
                    if (valor.ToLower().Contains("true"))
                    {
                        metadataProto = "remove";
                        titleText = res_mananager.GetString("BorrandoMetadatos_Title");
                    }

                    string filePaths = "";
                    foreach (string filePath in ficherosAdjuntos)
                    {
                        byte[] filePathBytes = System.Text.Encoding.UTF8.GetBytes(filePath);
                        filePaths += "\"" + Convert.ToBase64String(filePathBytes) + "\" ";
                    }
                    string protectPdfSignedProto = "true";

                    plantillaConfiguracion.TryGetValue("fileType-PDFSigned", out valor);
                    if (valor != null && valor.ToLower().Contains("true"))
                    {
                        protectPdfSignedProto = "false";
                    }

                    string isDLPLicence = "";
                    if(isLicenciaCorp)
                    {
                        isDLPLicence = " f.Rt{GTrep}-#ds.";
                    }

                    string arg = "-mailFiles "      + filePaths + 
                                 "-metadata "       + metadataProto + 
                                 " -type "          + fileType + 
                                 " -protectPdfSigned "   + protectPdfSignedProto + isDLPLicence +
                                 " -outlookApp"; 

                    if (isDebugMode)
                    {
                        arg += " -log \""+ rootPathAppCore + "\\logFiles\\MetaCleanCore.log\"";
                    }

                    Log.Debug("Tipo de licencia" + " :::: " + (isLicenciaCorp ? "Licencia Corporativa" : "Licencia NO Corporativa"));

                    Process process = new Process()
                    {
                        StartInfo = new ProcessStartInfo()
                        {
                            FileName = fileName,
                            Arguments = arg,
                            UseShellExecute = false,
                            RedirectStandardOutput = true,
                            CreateNoWindow = true
                        }
                    };

                    ventanaCargando = new Loading(process, titleText, ficherosAdjuntos, email);
                    ventanaCargando.ShowDialog();

                    string outPut = erroresProcesoFichero;

                    if (erroresProcesoFichero.Length > 5)
                    {
                        //
                        // Licencia no corporativa sin privilegios. Es la version Trial de pruebas que sólo permite Borrado de metadatos. MetaClean Trial>2
                        //
                        if (outPut.ToLower().Contains("warning -trial version-"))
                        {
                            MessageBox.Show(erroresProcesoFichero + Environment.NewLine + res_mananager.GetString("TrialLicenseExpired"), res_mananager.GetString("TrialLicenseExpired_Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);

                            Dictionary<string, string> keyValuesParameters = new Dictionary<string, string>();
                            keyValuesParameters.Add("MetaCleanPower", "False");
                            formularioConfiguracion.SetCustomProperties(keyValuesParameters, false);

                            isPlugInOperativo = false;

                            return false;
                        }

                        //
                        // DLP Event detected
                        //
                        if (erroresProcesoFichero.Contains(res_mananager.GetString("MensajeAlertaDLP")) && DLPFileList.Count > 0)
                        {
                            Dictionary<string, string> keyValues = formularioConfiguracion.getConfigProperties();

                            keyValues.TryGetValue("dlpTagLabels", out valor);
                            if (valor != null && valor.Trim().Length > 0)
                            {
                                dlpTags = valor;
                            }

                            keyValues.TryGetValue("dlpNotifications", out valor);
                            if (valor != null && valor.Trim().Length > 5)
                            {
                                emailDLP_Administrator = valor.Replace(";", ",");
                            }

                            Log.Debug("Parametros DLP" + " :::: " + "dlpTags=" + dlpTags + " :::: " + "emailDLP_Administrator=" + emailDLP_Administrator);

                            if (emailDLP_Administrator.Length > 5)
                            {
                                string sHTML = "<ul>";
                                foreach (string file in DLPFileList)
                                    sHTML += "<li>" + file + "</li>";
                                sHTML += "</ul>";
                                sHTML += "<p>" + res_mananager.GetString("EtiquetasDLP").Replace("XXX", dlpTags) + "</p>";
                                sHTML = "<p>" + res_mananager.GetString("CabeceraEmailDLP") + "</p><p>" + res_mananager.GetString("EmailNotificacionEventoDLP").Replace("XXX", GetSenderSMTPAddress(email)).Replace("YYY", DLPFileList.Count.ToString()) + "</p>" + sHTML;
                                Utils.Tools.enviarEmail(emailDLP_Administrator, "support@vendor.example", res_mananager.GetString("EmailAsuntoNotifDLP"), sHTML);
                            }

                            string[] mensaje = new string[] { res_mananager.GetString("AvisosFicherosProcesados") + " ", Environment.NewLine, Environment.NewLine, erroresProcesoFichero, Environment.NewLine, res_mananager.GetString("MensajeAlertaDLP1").Replace("XXX",DLPFileList.Count.ToString()) };
                            if (MessageBox.Show(String.Concat(mensaje), res_mananager.GetString("TituloVentanaWarnings"), MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
                            {
                                return false;
                            }
                        }
                        else if (MicrosoftOfficeFileListProcess.Count > 0)
                        {
                            bool sendWithChanges = false;
                            string avisoOriginal = res_mananager.GetString("AvisoAceptarCambios");
                            if (erroresProcesoFichero.Contains(res_mananager.GetString("MensajeControlCambiosComentariosActivo")) || (erroresProcesoFichero.Contains(res_mananager.GetString("MensajeControlCambiosActivo")) && erroresProcesoFichero.Contains(res_mananager.GetString("MensajeControlComentariosActivo"))))
                            {
                                avisoOriginal = res_mananager.GetString("AvisoAceptarCambiosBorrarComentarios");
                            }
                            else if (erroresProcesoFichero.Contains(res_mananager.GetString("MensajeControlComentariosActivo")))
                            {
                                avisoOriginal = res_mananager.GetString("AvisoBorrarComentarios");
                            }

                            string mensaje = res_mananager.GetString("MetadatosProcesadosOK") + Environment.NewLine + Environment.NewLine + res_mananager.GetString("AvisoControlCambiosComentarios") + Environment.NewLine + Environment.NewLine + erroresProcesoFichero + Environment.NewLine + avisoOriginal;
                            for (int k = 0; k < MicrosoftOfficeFileListProcess.Count; k++)
                            {
                                if (!MicrosoftOfficeFileListProcess[k].ToLower().EndsWith(".docx"))
                                {
                                    sendWithChanges = true;
                                    avisoOriginal = res_mananager.GetString("AvisoEnviarConControlCambiosActivado");
                                    if (erroresProcesoFichero.Contains(res_mananager.GetString("MensajeControlCambiosComentariosActivo")) || (erroresProcesoFichero.Contains(res_mananager.GetString("MensajeControlCambiosActivo")) && erroresProcesoFichero.Contains(res_mananager.GetString("MensajeControlComentariosActivo"))))
                                    {
                                        avisoOriginal = res_mananager.GetString("AvisoEnviarConControlCambiosComentariosActivado");
                                    }
                                    else
                                    {
                                        if (erroresProcesoFichero.Contains(res_mananager.GetString("MensajeControlComentariosActivo")))
                                        {
                                            avisoOriginal = res_mananager.GetString("AvisoEnviarConComentariosActivado");
                                        }
                                    }
                                    mensaje = res_mananager.GetString("MetadatosProcesadosOK") + Environment.NewLine + Environment.NewLine + res_mananager.GetString("AvisoControlCambiosComentarios") + Environment.NewLine + Environment.NewLine + erroresProcesoFichero + Environment.NewLine + avisoOriginal;
                                    break;
                                }
                            }

                            DialogResult dialogResult = MessageBox.Show(mensaje, res_mananager.GetString("TituloVentanaWarnings"), sendWithChanges ? MessageBoxButtons.OKCancel : MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            if (dialogResult == DialogResult.Cancel)
                            {
                                return false;
                            }
                            if (dialogResult == DialogResult.Yes)
                            {
                                filePaths = "";
                                foreach (string filePath in MicrosoftOfficeFileListProcess)
                                {
                                    byte[] filePathBytes = Encoding.UTF8.GetBytes(filePath);
                                    filePaths = filePaths + "\"" + Convert.ToBase64String(filePathBytes) + "\" ";
                                }

                                string rutaHelper = rootPathAppCore + "\\resources\\extra\\MetaCleanHelper.exe";
                                Process processHelper = new Process()
                                {
                                    StartInfo = new ProcessStartInfo()
                                    {
                                        FileName = rutaHelper,
                                        Arguments = filePaths,
                                        UseShellExecute = false,
                                        RedirectStandardOutput = true,
                                        CreateNoWindow = true
                                    }
                                };

                                ventanaCargando = new Loading(processHelper, titleText, MicrosoftOfficeFileListProcess.ToArray(), email);

                                ventanaCargando.ShowDialog();
                                if (erroresProcesoFichero.Length > 5)
                                {
                                    DialogResult dialogResultHelper = MessageBox.Show(res_mananager.GetString("AvisosFicherosProcesados") + " " + Environment.NewLine + Environment.NewLine + erroresProcesoFichero + Environment.NewLine + res_mananager.GetString("QuiereEnviarEmail"), res_mananager.GetString("TituloVentanaWarnings"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                    if (dialogResultHelper == DialogResult.No)
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                        else if (MessageBox.Show(res_mananager.GetString("AvisosFicherosProcesados") + " " + Environment.NewLine + Environment.NewLine + erroresProcesoFichero + Environment.NewLine + res_mananager.GetString("QuiereEnviarEmail"), res_mananager.GetString("TituloVentanaWarnings"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return false;
                        }
                    }

                    if (this.ficherosAdjuntos != null)
                    {
                        foreach (string nombreFichero in this.ficherosAdjuntos)
                        {
                            if (File.Exists(Path.Combine(Path.GetTempPath(), nombreFichero)))
                            {
                                try
                                {
                                    File.Delete(Path.Combine(Path.GetTempPath(), nombreFichero));
                                }
                                catch (Exception ex)
                                {
                                    Log.Error("Se ha producido un error al borrar el fichero: " + Path.Combine(Path.GetTempPath(), nombreFichero) + " :::: " + ex.Message);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if(new FileInfo(fileName).Exists)
                    {
                        MessageBox.Show("You need install MetaClean For Outlook, download it from:" + "\nhttps://www.vendor.example/en/metaclean-for-outlook/", "Install MetaClean For Outlook", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        MessageBox.Show("The file does not exist:" + "\n" + fileName, "Install MetaClean For Outlook", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(res_mananager.GetString("OcurrioEsteError") + " " + ex.Message + "\nFile: " + fileName, res_mananager.GetString("TituloVentanaWarnings"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                metaCleanCLrunning = false;
            }
        }

        private string ExtensionesFichero()
        {
            string tiposFichero = "";
            string valor = "";

            list = new List<string>();

            plantillaConfiguracion.TryGetValue("fileType-PDF", out valor);

            if (valor != null && valor.ToLower().Contains("true"))
            {
                tiposFichero += "pdf,";
                list.AddRange(pdfExtension);
            }

            plantillaConfiguracion.TryGetValue("fileType-MO", out valor);

            if (valor != null && valor.ToLower().Contains("true"))
            {
                tiposFichero += "mo,";
                list.AddRange(microsoftExtension);
            }

            plantillaConfiguracion.TryGetValue("fileType-OO", out valor);

            if (valor != null && valor.ToLower().Contains("true"))
            {
                tiposFichero += "oo,";
                list.AddRange(openOfficeExtension);
            }

            plantillaConfiguracion.TryGetValue("fileType-MM", out valor);

            if (valor != null && valor.ToLower().Contains("true"))
            {
                tiposFichero += "mm,";
                list.AddRange(exifToolSupportFormat);
            }

            plantillaConfiguracion.TryGetValue("fileType-ZIP", out valor);

            if (valor != null && valor.ToLower().Contains("true"))
            {
                tiposFichero += "zip,";
                list.AddRange(zipExtension);
            }

            if (tiposFichero.EndsWith(","))
            {
                tiposFichero = tiposFichero.Substring(0, tiposFichero.Length - 1);
            }
            extensionsArray = list.ToArray();

            return tiposFichero;
        }
        public string MetaCleanVersion()
        {
            string text = nombreAplicacion + " " + versionAplicacion + " -Professional Version-";

            if(isPlugInOperativo && !tools.isTrial)
            {
                return text;
            }

            try
            {
                string text2 = rootPathAppCore + "\\activation\\activation.key";
                if (!File.Exists(text2))
                {
                    MessageBox.Show(res_mananager.GetString("FileNotFound").Replace("XXX", text2), res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    text = nombreAplicacion + " " + versionAplicacion + " -Trial Version-";
                }
                else
                {
                    string[] array = File.ReadAllLines(text2);
                    foreach (string text3 in array)
                    {
                        if (text3 != null && text3.Length > 13 && text3.ToLower().Contains("activationcode=trial"))
                        {
                            text = nombreAplicacion + " " + versionAplicacion + " -Trial Version-";
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(res_mananager.GetString("OcurrioEsteError") + " " + ex.Message, res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return text;
        }

        private string GetSenderSMTPAddress(Outlook.MailItem mail)
        {
            string PR_SMTP_ADDRESS = @"http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

            if (mail == null)
                throw new ArgumentNullException();
            try
            {
                if (mail.SenderEmailType == "EX")
                {
                    Outlook.AddressEntry sender = mail.Sender;
                    if (sender != null)
                    {
                        //Now we have an AddressEntry representing the Sender
                        if (sender.AddressEntryUserType == Outlook.OlAddressEntryUserType.olExchangeUserAddressEntry
                            || sender.AddressEntryUserType == Outlook.OlAddressEntryUserType.olExchangeRemoteUserAddressEntry)
                        {
                            //Use the ExchangeUser object PrimarySMTPAddress
                            Outlook.ExchangeUser exchUser = sender.GetExchangeUser();
                            if (exchUser != null)
                            {
                                return exchUser.PrimarySmtpAddress;
                            }
                            else
                            {
                                return userLogged;
                            }
                        }
                        else
                        {

                            return sender.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS) as string;
                        }
                    }
                    else
                    {
                        return userLogged;
                    }

                }
                else
                {
                    return mail.SenderEmailAddress;
                }
            }
            catch (System.Exception)
            {
                return userLogged;
            }
        }

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            tools = new Tools.GeneralTools();
            rootPathAppCore = tools.InstallBaseDirectory;
            metadataTemplateConfigFile = Path.Combine(rootPathAppCore, "office_metadata.properties");
            res_mananager = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "es" ? Lenguajes.Resource_es.ResourceManager : Lenguajes.Resource_en.ResourceManager;

            Dictionary<string, string> configuracion = tools.getCustomProperties(rootPathAppCore);
            string valor;
            isDebugMode = configuracion.TryGetValue("debugMode", out valor) && valor.ToLower().Contains("true");

            // The add-in's log is also the metadata log that the Dashboard task rotates and uploads;
            // the minimal lock leaves the file closed between writes, so it can be moved.
            prevMetadataLogFile = Path.Combine(rootPathAppCore, "logFiles", "MetaCleanForOutlook.log");
            log4net.Appender.FileAppender appender = new log4net.Appender.FileAppender { File = prevMetadataLogFile, AppendToFile = true, LockingModel = new log4net.Appender.FileAppender.MinimalLock(), Layout = new log4net.Layout.PatternLayout("%date [%thread] %-5level - %message%newline") };
            appender.ActivateOptions();
            Hierarchy repositorio = (Hierarchy)LogManager.GetRepository(Assembly.GetExecutingAssembly());
            log4net.Config.BasicConfigurator.Configure(repositorio, appender);
            repositorio.Root.Level = isDebugMode ? log4net.Core.Level.Debug : log4net.Core.Level.Info;

            // Corporate settings: the key names are listed in README.md.
            formularioConfiguracion = new ConfigMetaClean();
            Dictionary<string, string> activacion = formularioConfiguracion.getConfigProperties();
            Func<string, string> clave = k => activacion.TryGetValue(k, out string v) ? v : "";
            clienteCorporativo = clave("cliente");
            tools.cliente = clienteCorporativo;
            isLicenciaCorp = clienteCorporativo.Length > 0;
            string servidor = clave("dashboardUrl");
            if (servidor.Length > 0)
            {
                dashboardUrlConnection = servidor.EndsWith(dashboardUrlContext) ? servidor : servidor.TrimEnd('/') + dashboardUrlContext;
            }
            proxyURL = clave("proxyURL");
            proxyUser = clave("proxyUser");
            proxyPasswd = clave("proxyPasswd");
            canModifyTemplate = !clave("canModifyTemplate").ToLower().Contains("false");

            userLogged = tools.getUserName();
            Utils.Tools.computerName = Environment.MachineName;

            isPlugInOperativo = tools.licenciaOperativa();
            if (isPlugInOperativo)
            {
                plantillaConfiguracion = configuracion;
                metadataTemplateDashBoardSHA256 = configuracion.TryGetValue("metadataTemplateDashBoardSHA256", out valor) ? valor : "";
            }

            Application.ItemSend += new Outlook.ApplicationEvents_11_ItemSendEventHandler(Application_ItemSend);

            if (dashboardUrlConnection.Length >= 8)
            {
                tareaPlantillaMetadatos = new PeriodicTaskGetMetadataTemplate(intervalCopyMetadataTemplateMilliseconds);
                tareaEnvioLogs = new PeriodicTaskUploadLogMetadata(intervalSendLogMilliseconds);
            }
            Log.Info(nombreAplicacion + " " + versionAplicacion + " :::: Usuario: " + userLogged + " :::: Operativo: " + isPlugInOperativo + " :::: Cliente: " + clienteCorporativo);
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e) { }


        #region Código generado por VSTO

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InternalStartup()
        {
            Startup += new EventHandler(ThisAddIn_Startup);
            Shutdown += new EventHandler(ThisAddIn_Shutdown);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public ThisAddIn(Microsoft.Office.Tools.Outlook.Factory factory, IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            missing = Type.Missing;
            Globals.Factory = factory;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize()
        {
            base.Initialize();
            Application = GetHostItem<Outlook.Application>(typeof(Outlook.Application), "Application");
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeCachedData();
            InitializeControls();
            InitializeComponents();
            InitializeData();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            InternalStartup();
            OnStartup();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings()
        {
            BeginInitialization();
            BindToData();
            EndInitialization();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeCachedData()
        {
            if (DataHost == null)
            {
                return;
            }
            if (DataHost.IsCacheInitialized)
            {
                DataHost.FillCachedData(this);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeData()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BindToData()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName)
        {
            DataHost.StartCaching(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName)
        {
            DataHost.StopCaching(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName)
        {
            return DataHost.IsCached(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BeginInitialization()
        {
            BeginInit();
            CustomTaskPanes.BeginInit();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void EndInitialization()
        {
            CustomTaskPanes.EndInit();
            EndInit();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeControls()
        {
            CustomTaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeComponents()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool NeedsFill(string MemberName)
        {
            return DataHost.NeedsFill(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "14.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            CustomTaskPanes.Dispose();
            base.OnShutdown();
        }

        #endregion
    }
}
