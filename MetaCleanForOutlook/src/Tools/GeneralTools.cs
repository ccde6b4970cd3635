/*
 * Holds the add-in's licensing and configuration helpers. operaRegistroWindows reads or creates a
 * per-user registry key and decides a status string. Along the way it calls registrarLicencia to
 * post to an activation server, and EncryptText/DecryptText to store and read an install timestamp
 * ("Mode") and a subscription end date ("FFS"). licenciaOperativa turns that status into message
 * boxes and a bool, clearing isTrial on success. State is shared through the instance fields
 * cliente and milisegundosInstalacion and through static members of ThisAddIn such as MetaCleanID,
 * fechaFinSuscripcion and userLogged. getCustomProperties parses a key=value settings file, and
 * getUserName finds and caches the logged-on user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using log4net;
using System.Reflection;
using System.Globalization;
using Microsoft.Win32;

namespace Tools
{
    public class GeneralTools
    {
        /// <summary>
        /// Loaded from the decrypted "Mode" registry value only in the trial branch of
        /// operaRegistroWindows, and stays 0 until then, which licenciaTrialExpirada relies on.
        /// </summary>
        public long milisegundosInstalacion;                            // milisegundos desde 01-01-1970 del momento de la instalacion
        /// <summary>
        /// Registration with the server is attempted only when this is non-empty; it is also
        /// written as the initial "License-type" when the registry key is first created.
        /// </summary>
        public string cliente = "";
        /// <summary>
        /// Set to false only by licenciaOperativa when the status is "correcto"; nothing shown sets
        /// it back to true.
        /// </summary>
        public bool isTrial = true;
        /// <summary>
        /// Captured once at construction, so operaRegistroWindows measures trial age from object
        /// creation rather than from the call; licenciaTrialExpirada refreshes it.
        /// </summary>
        private long milisegundosActual = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds; // milisegundos desde 01-01-1970 hasta la hora actual
        /// <summary>
        /// Turned into ASCII bytes and used as the PBKDF2 salt in both AES methods;
        /// Rfc2898DeriveBytes rejects salts shorter than 8 bytes, and changing this makes
        /// previously stored registry values undecryptable.
        /// </summary>
        private static string _salt = "SALT_PLACEHOLDER";
        /// <summary>
        /// Passphrase for every EncryptText/DecryptText call in this class; its SHA-256 hash is the
        /// PBKDF2 input, so changing it invalidates all stored values and the derived MetaCleanID.
        /// </summary>
        private static string password = "PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Resolves the directory one level above the folder holding the executing assembly, e.g.
        /// an assembly in ...\App\bin\x.dll yields ...\App; the URI path is unescaped first so
        /// encoded characters such as %20 become real ones.
        /// </summary>
        public String InstallBaseDirectory
        {
            get
            {
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return  Directory.GetParent(Path.GetDirectoryName(path)).FullName;
            }
        }


        /// <summary>
        /// Returns an empty dictionary when the file is missing, after showing an error box. If
        /// reading throws, it shows the message and returns whatever was parsed before the failure.
        /// </summary>
        public Dictionary<String, String> getCustomProperties(String rootPath)
        {
            Dictionary<String, String> _office_metadata_properties = new Dictionary<string, string>();
            try
            {
                string path = System.IO.Path.Combine(rootPath, @"office_metadata.properties");
                if (!File.Exists(path))
                {
                    MessageBox.Show(MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("FileNotFound").Replace("XXX",path), MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    int position = 0;
                    // Each line is split on '=', and the key is trimmed of spaces only, not tabs.
                    // An empty line gives a single part and is skipped.
                    foreach (string line in System.IO.File.ReadAllLines(path))
                    {
                        string[] parts = line.Split('=');
                        char[] delimiterChar = { ' ' };
                        string key = parts[0].Trim(delimiterChar);
                        // Skips lines without '=' and comment lines whose key begins with '#', '/'
                        // or '\'.
                        if ((parts.Length >= 2) && (key.StartsWith("#") == false) && (key.StartsWith("/") == false) && (key.StartsWith("\\") == false))
                        {
                            // The value is everything after the first '=', so "a = b=c" gives key
                            // "a" and value "b=c". A repeated key overwrites the earlier entry.
                            position = line.IndexOf('=') + 1;
                            _office_metadata_properties[parts[0].Trim(delimiterChar)] = line.Substring(position).Trim(delimiterChar);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("OcurrioEsteError") + " " + e.Message, MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("ConfiguracionGuardadaOK_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return _office_metadata_properties;
        }


        /// <summary>
        /// Posts the machine ID, computer name, user, cliente and product name as a form body and
        /// returns the raw response text. Callers treat a body starting with "Correcto" as success
        /// and read the rest as a yyyy-MM-dd end date. On any exception it returns a message
        /// beginning "Error al registrar la licencia: ", which never starts with "Correcto".
        /// </summary>
        public String registrarLicencia(String metaCleanID, String PC_name, String username)
        {
            HttpWebRequest request = null;
            Stream dataStream = null;
            HttpWebResponse response = null;
            string codReturn = "";

            MetaCleanForOutlook.ThisAddIn.Log.Debug("Entramos en la funcion registrarLicencia(), parametros metacleanID=" + metaCleanID + "&PC_Name=" + PC_name + "&userName=" + username);
            try
            {
                String urlCheck = "https://www.licensing.example/bat/activation.php";
                string postData = "metacleanID=" + metaCleanID + "&PC_Name=" + PC_name + "&userName=" + username + "&cliente=" + this.cliente + "&producto=" + MetaCleanForOutlook.ThisAddIn.nombreAplicacion;

                // A configured dashboard URL of at least 8 characters replaces the default
                // endpoint, and the body then names the computer field "computerName" instead of
                // "PC_Name".
                if ((MetaCleanForOutlook.ThisAddIn.dashboardUrlConnection != null) && (MetaCleanForOutlook.ThisAddIn.dashboardUrlConnection.Length >= 8))
                {
                    urlCheck = MetaCleanForOutlook.ThisAddIn.dashboardUrlConnection;
                    postData = "metacleanID=" + metaCleanID + "&computerName=" + PC_name + "&userName=" + username + "&cliente=" + this.cliente + "&producto=" + MetaCleanForOutlook.ThisAddIn.nombreAplicacion;
                }

                request = (HttpWebRequest)WebRequest.Create(urlCheck);
                request.KeepAlive = false;
                request.Timeout = MetaCleanForOutlook.ThisAddIn.timeoutConexionHTTP;
                request.ProtocolVersion = HttpVersion.Version10;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";

                // ASCII encoding turns any non-ASCII character in the user or computer name into
                // '?'.
                byte[] byteArray = Encoding.ASCII.GetBytes(postData);
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = byteArray.Length;

                // A proxy is applied only when proxyURL is non-blank and does not contain the
                // sample host string; otherwise the request uses the default proxy settings.
                if ((MetaCleanForOutlook.ThisAddIn.proxyURL.Trim().Length >= 1) && (MetaCleanForOutlook.ThisAddIn.proxyURL.Contains("proxyadress.com:8080") == false))
                {
                    WebProxy myProxy = new WebProxy();
                    myProxy.Address = new Uri(MetaCleanForOutlook.ThisAddIn.proxyURL.Trim());
                    myProxy.Credentials = new NetworkCredential(MetaCleanForOutlook.ThisAddIn.proxyUser.Trim(), MetaCleanForOutlook.ThisAddIn.proxyPasswd.Trim());
                    request.Proxy = myProxy;
                }

                MetaCleanForOutlook.ThisAddIn.Log.Debug("Registramos licencia con los parametros por POST: " + urlCheck + "?" + postData);
                dataStream = request.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();

                response = (HttpWebResponse)request.GetResponse();
                Stream responseStream = response.GetResponseStream();
                // Only this reader is used for the body; the stream from the line above is left
                // unread.
                StreamReader readStream = new StreamReader(response.GetResponseStream());
                codReturn = readStream.ReadToEnd();
                response.Close();
                readStream.Close();

                return codReturn;
            }
            catch (Exception e)
            {
                return "Error al registrar la licencia: " + e.Message;
            }
            finally
            {
                // Repeats the closes for the path where an exception skipped them; Close on an
                // already closed stream or response has no effect.
                if (dataStream != null)
                    dataStream.Close();
                if (response != null)
                    response.Close();
            }
        }


        /// <summary>
        /// Runs the registry check and returns true only for "trial" or "correcto", compared
        /// case-insensitively. Every other status shows an error or warning and returns false.
        /// </summary>
        public bool licenciaOperativa()
        {
            
            String estado = operaRegistroWindows();

            if (String.Compare(estado, "licenciaTrialExpirada", true) == 0)
            {
                MessageBox.Show(MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("AvisoTrialLicenseExpired"), MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("TrialLicenseExpired_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (String.Compare(estado, "ErrorClave", true) == 0)
            {
                MessageBox.Show(MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("AvisoLicenciaNoCorrespondeEquipo"), MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("TrialLicenseExpired_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (String.Compare(estado, "NumeroLicenciasExcedido", true) == 0)
            {
                // Rewritten to "trial" so that, after the warning, the method still returns true
                // and the add-in keeps working.
                estado = "trial";
                MessageBox.Show(MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("AvisoNumLicenciasExcedido"), MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("AvisoLicenciasCorporativas_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (String.Compare(estado, "ErrorInsercion", true) == 0)
            {
                MessageBox.Show(MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("AvisoErrorRegistrarLicencia"), MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("AvisoLicenciasCorporativas_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (String.Compare(estado, "trial", true) != 0 && String.Compare(estado, "correcto", true) != 0)
            {
                MessageBox.Show(MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("AvisoErrorRegistrarLicencia2").Replace("XXX", estado), MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("TrialLicenseExpired_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (String.Compare(estado, "correcto", true) == 0)
            {
                this.isTrial = false;
                MetaCleanForOutlook.ThisAddIn.Log.Debug("Licencia activada correctamente -Registro de Windows-");
            }
            else
            {
                MessageBox.Show(MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("AvisoErrorRegistrarLicencia3").Replace("XXX", estado), MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("TrialLicenseExpired_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if ((String.Compare(estado, "trial", true) == 0) || (String.Compare(estado, "correcto", true) == 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns "correcto", "licenciaTrialExpirada", "ErrorClave", a raw server response, or an
        /// exception message. It starts from "correcto", so a path that changes nothing, such as an
        /// unexpired trial, reports "correcto". Registry values, fechaFinSuscripcion and
        /// MetaCleanID are updated as side effects.
        /// </summary>
        public String operaRegistroWindows()
        {

            String estado = "correcto";
            // Local date at midnight; the end date is compared against it with Compare > 0, so a
            // subscription is still valid on its end day and expires the day after.
            DateTime dateServer = DateTime.Today;
            RegistryKey rkey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Bradelix\MetaClean for Outlook", true);

            try
            {
                // EncryptText derives the same key and IV every time and CBC with a fixed IV is
                // deterministic, so a given machine name always yields the same ID string.
                MetaCleanForOutlook.ThisAddIn.MetaCleanID = EncryptText(Environment.MachineName, password);

                // First run for this user. The key is created, the current time is stored
                // encrypted as the trial start, and registration is attempted only if cliente is
                // set.
                if (rkey == null)
                {
                    MetaCleanForOutlook.ThisAddIn.Log.Debug("funcion operaRegistroWindows(), seccion: rkey == null");

                    rkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Bradelix");
                    rkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Bradelix\MetaClean for Outlook");
                    rkey.SetValue("License-type", this.cliente);
                    rkey.SetValue("Mode", EncryptText(Convert.ToString(milisegundosActual), password));

                    if (this.cliente.Length > 0)
                        estado = registrarLicencia(MetaCleanForOutlook.ThisAddIn.MetaCleanID, Environment.MachineName, getUserName());
                    else
                    {
                        MetaCleanForOutlook.ThisAddIn.Log.Debug("Contenido vacio de la variable this.cliente :::: " + this.cliente);
                    }

                    // Replace removes every "Correcto" in the response, and ParseExact throws if
                    // the remainder is not exactly yyyy-MM-dd; the catch below then makes the
                    // exception message the status.
                    if (estado.StartsWith("Correcto"))
                    {
                        String FSS_fromServer = estado.Replace("Correcto", "");
                        rkey.SetValue("MetaCleanID", MetaCleanForOutlook.ThisAddIn.MetaCleanID);
                        rkey.SetValue("FFS", EncryptText(FSS_fromServer, password));
                        rkey.SetValue("License-type", "Professional version");
                        MetaCleanForOutlook.Globals.ThisAddIn.fechaFinSuscripcion = DateTime.ParseExact(FSS_fromServer, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                        if (DateTime.Compare(dateServer, MetaCleanForOutlook.Globals.ThisAddIn.fechaFinSuscripcion) > 0)
                        {
                            estado = "licenciaTrialExpirada";
                        }
                        else
                        {
                            estado = "correcto";
                            MetaCleanForOutlook.ThisAddIn.Log.Debug("Activación de la licencia realizada correctamente.");
                        }
                    }
                }
                else
                {
                    // An existing activation is trusted without contacting the server until its
                    // end date passes. Only then is a re-registration attempted.
                    if ((rkey.GetValue("MetaCleanID") != null) && (rkey.GetValue("FFS") != null))
                    {
                        String metaCleanID = DecryptText((String)rkey.GetValue("MetaCleanID"), password);
                        String FFS = DecryptText((String)rkey.GetValue("FFS"), password);

                        // DecryptText returns an empty string on failure, so a value that cannot
                        // be decrypted ends in "ErrorClave".
                        if ((metaCleanID.Length  != 0) && (FFS.Length != 0 ))
                        {

                            MetaCleanForOutlook.Globals.ThisAddIn.fechaFinSuscripcion = DateTime.ParseExact(FFS, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                            if (DateTime.Compare(dateServer, MetaCleanForOutlook.Globals.ThisAddIn.fechaFinSuscripcion) > 0)
                            {
                                estado = registrarLicencia(MetaCleanForOutlook.ThisAddIn.MetaCleanID, Environment.MachineName, getUserName());

                                // If the server refuses, or returns a date that is also past, the
                                // stored ID and date are deleted. The next call then falls into
                                // the registration or trial branches instead.
                                if (estado.StartsWith("Correcto"))
                                {
                                    FFS = estado.Replace("Correcto", "");
                                    rkey.SetValue("MetaCleanID", MetaCleanForOutlook.ThisAddIn.MetaCleanID);
                                    rkey.SetValue("FFS", EncryptText(FFS, password));
                                    rkey.SetValue("License-type", "Professional version");
                                    MetaCleanForOutlook.Globals.ThisAddIn.fechaFinSuscripcion = DateTime.ParseExact(FFS, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                                    if (DateTime.Compare(dateServer, MetaCleanForOutlook.Globals.ThisAddIn.fechaFinSuscripcion) > 0)
                                    {
                                        estado = "licenciaTrialExpirada";
                                        rkey.DeleteValue("MetaCleanID");
                                        rkey.DeleteValue("FFS");
                                        rkey.SetValue("License-type", "Expired License");
                                    }
                                    else
                                        estado = "correcto";
                                }
                                else
                                {
                                    estado = "licenciaTrialExpirada";
                                    rkey.DeleteValue("MetaCleanID");
                                    rkey.DeleteValue("FFS");
                                    rkey.SetValue("License-type", "Expired License");
                                }
                            }
                            else
                                estado = "correcto";
                            
                        }
                        else
                        {
                            MetaCleanForOutlook.ThisAddIn.Log.Error("Sin contenido en las claves de registro: MetaCleanID y FFS :::: Result :::: Fail");
                            estado = "ErrorClave";
                        }
                        
                    }
                    else if ((rkey.GetValue("MetaCleanID") == null) && (rkey.GetValue("FFS") == null) && (this.cliente.Length > 0))
                    {
                        MetaCleanForOutlook.ThisAddIn.Log.Debug("funcion operaRegistroWindows(), seccion: MetaCleanID == null && FFS == null");
                        estado = registrarLicencia(MetaCleanForOutlook.ThisAddIn.MetaCleanID, Environment.MachineName, getUserName());

                        if (estado.StartsWith("Correcto"))
                        {
                            String FSS_fromServer = estado.Replace("Correcto", "");
                            rkey.SetValue("MetaCleanID", MetaCleanForOutlook.ThisAddIn.MetaCleanID);
                            rkey.SetValue("FFS", EncryptText(FSS_fromServer, password));
                            rkey.SetValue("License-type", "Professional version");
                            MetaCleanForOutlook.Globals.ThisAddIn.fechaFinSuscripcion = DateTime.ParseExact(FSS_fromServer, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                            if (DateTime.Compare(dateServer, MetaCleanForOutlook.Globals.ThisAddIn.fechaFinSuscripcion) > 0)
                            {
                                estado = "licenciaTrialExpirada";
                                rkey.DeleteValue("MetaCleanID");
                                rkey.DeleteValue("FFS");
                                rkey.SetValue("License-type", "Expired License");
                            }
                            else
                                estado = "correcto";
                        }
                    }
                    else if (rkey.GetValue("Mode") != null)
                    {
                        String fdi = DecryptText((String)rkey.GetValue("Mode"), password);
                        if (fdi.Length == 0)
                            fdi = "0";
                        milisegundosInstalacion = Convert.ToInt64(fdi);

                        // Integer division by 86,400,000 ms per day truncates. 31 days 23 hours
                        // gives 31 and passes, while 32 days (2,764,800,000 ms) gives 32 and
                        // expires.
                        if ((int)((milisegundosActual - milisegundosInstalacion) / (1000 * 60 * 60 * 24)) > 31)             // PERIODO DE PRUEBA ACTUAL -> 31 DIAS
                            estado = "licenciaTrialExpirada";
                    }
                }
            }
            catch (Exception e)
            {
                // The exception text becomes the status, which licenciaOperativa then shows
                // through its generic error branch.
                if (e.Message != null && e.Message.Length > 0)
                    estado = e.Message;
                else
                    estado = "Excepcion ocurrida al activar la licencia";
            }
            finally
            {
                rkey.Close();
            }

            return estado;

        }


        /// <summary>
        /// Uses milisegundosInstalacion as left by operaRegistroWindows. If that method never
        /// reached the trial branch, the value is 0 and the age counts from 1970, so this returns
        /// true. The 31-day rule and truncation match operaRegistroWindows.
        /// </summary>
        public bool licenciaTrialExpirada(String producto)
        {
            milisegundosActual = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds;
            if ((int)((milisegundosActual - milisegundosInstalacion) / (1000 * 60 * 60 * 24)) > 31) // PERIODO DE PRUEBA ACTUAL -> 31 DIAS
            {
                MessageBox.Show(MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("AvisoErrorRegistrarLicencia4").Replace("XXX", producto), producto + " -Trial License-", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Inverse of EncryptText. It Base64-decodes the input, hashes the password with SHA-256 to
        /// 32 bytes, and decrypts. Bad Base64 or a padding failure shows a box, logs the input, and
        /// returns "".
        /// </summary>
        public String DecryptText(String input, String password)
        {
            // Get the bytes of the string
            String output = "";
            try
            {
                byte[] bytesToBeDecrypted = Convert.FromBase64String(input);
                byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
                passwordBytes = SHA256.Create().ComputeHash(passwordBytes);

                byte[] bytesDecrypted = AES_Decrypt(bytesToBeDecrypted, passwordBytes);

                output = Encoding.UTF8.GetString(bytesDecrypted);
            }
            catch (Exception ex)
            {
                MessageBox.Show(MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("AvisoErrorValidarLicencia"), "MetaClean for Outlook -Trial License-", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MetaCleanForOutlook.ThisAddIn.Log.Error("Error al validar el codigo de activacion :::: " + input + " Excepcion ::::" + ex.Message + " :::: Result :::: Fail");
            }
            return output;
        }


        /// <summary>
        /// UTF-8 bytes are encrypted under the SHA-256 of the password and returned as Base64. Any
        /// failure shows an error box and returns "", which callers store as is.
        /// </summary>
        public String EncryptText(String input, String password)
        {
            // Get the bytes of the string
            String output = "";
            try
            {
                byte[] bytesToBeEncrypted = Encoding.UTF8.GetBytes(input);
                byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
                passwordBytes = SHA256.Create().ComputeHash(passwordBytes);

                byte[] bytesEncrypted = AES_Encrypt(bytesToBeEncrypted, passwordBytes);

                output = Convert.ToBase64String(bytesEncrypted);
            }
            catch (Exception)
            {
                MessageBox.Show(MetaCleanForOutlook.ThisAddIn.res_mananager.GetString("AvisoErrorValidarLicencia"), "MetaClean for Outlook -Trial License-", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return output;
        }

        /// <summary>
        /// PBKDF2 with 1000 iterations yields 32 key bytes and then the next 16 bytes as IV from
        /// one stream. AES_Decrypt must take them in the same order and counts to reproduce the
        /// same pair.
        /// </summary>
        public byte[] AES_Encrypt(byte[] bytesToBeEncrypted, byte[] passwordBytes)
        {
            byte[] encryptedBytes = null;

            // The salt bytes must be at least 8 bytes.
            byte[] saltBytes = Encoding.ASCII.GetBytes(_salt);

            using (MemoryStream ms = new MemoryStream())
            {
                using (RijndaelManaged AES = new RijndaelManaged())
                {
                    AES.KeySize = 256;
                    AES.BlockSize = 128;

                    var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
                    AES.Key = key.GetBytes(AES.KeySize / 8);
                    AES.IV = key.GetBytes(AES.BlockSize / 8);

                    // RijndaelManaged pads with PKCS7 by default, so output is always a whole
                    // number of 16-byte blocks. Even empty input gives one block.
                    AES.Mode = CipherMode.CBC;

                    using (var cs = new CryptoStream(ms, AES.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                        // Closing the CryptoStream flushes the final padded block into the
                        // MemoryStream. Without this, ToArray would miss the last block. ToArray
                        // still works after the memory stream is closed.
                        cs.Close();
                    }
                    encryptedBytes = ms.ToArray();
                }
            }

            return encryptedBytes;
        }


        /// <summary>
        /// Mirrors AES_Encrypt with the same salt, iterations, key/IV order and mode. A wrong
        /// password or corrupted data throws a CryptographicException when padding is removed, and
        /// DecryptText handles it.
        /// </summary>
        public byte[] AES_Decrypt(byte[] bytesToBeDecrypted, byte[] passwordBytes)
        {
            byte[] decryptedBytes = null;

            // The salt bytes must be at least 8 bytes.
            byte[] saltBytes = Encoding.ASCII.GetBytes(_salt);

            using (MemoryStream ms = new MemoryStream())
            {
                using (RijndaelManaged AES = new RijndaelManaged())
                {
                    AES.KeySize = 256;
                    AES.BlockSize = 128;

                    var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
                    AES.Key = key.GetBytes(AES.KeySize / 8);
                    AES.IV = key.GetBytes(AES.BlockSize / 8);

                    AES.Mode = CipherMode.CBC;

                    using (var cs = new CryptoStream(ms, AES.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                        // Close processes the last block and strips the padding, so the decrypted
                        // bytes are complete only after this call.
                        cs.Close();
                    }
                    decryptedBytes = ms.ToArray();
                }
            }

            return decryptedBytes;

        }


        /// <summary>
        /// Returns the cached userLogged when it is non-blank, so the WMI query runs at most until
        /// one call succeeds. userLogged must not be null here because Trim is called on it.
        /// </summary>
        public String getUserName()
        {
            if (MetaCleanForOutlook.ThisAddIn.userLogged.Trim().Length > 0)
                return MetaCleanForOutlook.ThisAddIn.userLogged;

            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem"))
                {
                    var username = (string)searcher.Get().Cast<ManagementBaseObject>().First()["UserName"];
                    if (username != null && username.Length > 0)
                    {
                        if (username.Contains('\\'))
                        {
                            // Keeps only the last two backslash-separated parts, e.g. "A\B\C"
                            // becomes "B\C"; names with one or no backslash are kept whole.
                            if (username.Split('\\').Length > 2)
                            {
                                int i = username.Split('\\').Length - 1;
                                username = username.Split('\\')[i - 1] + "\\" + username.Split('\\')[i];
                            }
                        }
                    }

                    // A null UserName from WMI makes Trim throw, which also leads to the
                    // WindowsIdentity fallback.
                    MetaCleanForOutlook.ThisAddIn.userLogged = username.Trim();
                }
            }
            catch (Exception e)
            {
                // Preset so a failure of the fallback too still leaves a non-empty cached name,
                // and later calls return it without retrying.
                MetaCleanForOutlook.ThisAddIn.userLogged = "unDefinedUser";

                try
                {
                    // Second source for the name; it gets the same two-part trimming as the WMI
                    // result.
                    var username = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                    if (username != null && username.Length > 0)
                    {
                        if (username.Contains('\\'))
                        {
                            if (username.Split('\\').Length > 2)
                            {
                                int i = username.Split('\\').Length - 1;
                                username = username.Split('\\')[i - 1] + "\\" + username.Split('\\')[i];
                            }
                        }
                    }

                    if (username != null && username.Length > 0)
                    {
                        MetaCleanForOutlook.ThisAddIn.userLogged = username.Trim();
                        MetaCleanForOutlook.ThisAddIn.Log.Debug("Usuario :::: " + MetaCleanForOutlook.ThisAddIn.userLogged);
                    }
                    else
                    {
                        MetaCleanForOutlook.ThisAddIn.Log.Error("Exception in getUserName() :::: " + e.Message + " :::: Usuario :::: "+ MetaCleanForOutlook.ThisAddIn.userLogged +" :::: Result :::: Fail");
                    }
                }
                catch (Exception e2)
                {
                    MetaCleanForOutlook.ThisAddIn.Log.Error("Exception2 in getUserName() :::: " + e2.Message + " :::: Result :::: Fail");
                }
            }

            // Whatever value is returned is also cached in userLogged, including "unDefinedUser".
            return MetaCleanForOutlook.ThisAddIn.userLogged;
        }


    }
}
