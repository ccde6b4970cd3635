using System.Windows.Forms;
using System.Threading;

namespace MetaCleanForOutlook
{
    public class Worker
    {
        private string mensaje = "";
        Loading pantalla = new Loading();
        volatile bool detenido = false;

        public Worker(string mensaje)
        {
            this.mensaje = mensaje;
        }

        // This method will be called when the thread is started.
        public void DoWork()
        {
            // Blocks this thread until the form is closed, because closing a modal form ends
            // ShowDialog. A stop that came before the form had a handle closes it once it is shown,
            // or keeps it from being shown at all.
            pantalla.Mensaje(mensaje);
            pantalla.Shown += delegate { if (detenido) pantalla.Close(); };
            if (!detenido) pantalla.ShowDialog();
        }
        /// <summary>
        /// Called from another thread. Close is marshalled to the thread that owns the form; before
        /// the form has a handle there is nothing to close yet, and DoWork sees the stop.
        /// </summary>
        public void RequestStop()
        {
            detenido = true;
            if (pantalla.InvokeRequired)
            {
                pantalla.Invoke((ThreadStart)delegate { pantalla.Close(); });
            }
            else if (pantalla.IsHandleCreated)
            {
                pantalla.Close();
            }
        }
    }
}
