/*
 * Opens the main window, checks its title and the captions of its tagged controls in order, clicks
 * the button tagged 1 and reads the message box that follows.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AtualizadorDeFirmware.Entidades;
using Xunit;

namespace AtualizadorDeFirmware.Tests
{
    public class JanelaPrincipalTests
    {
        [Fact]
        public void AbreComAsLegendasEPedeOCaminhoAntesDeEnviar()
        {
            Utils.idioma = "Portugues";
            Utils.CaminhoPadrao = null;
            var janela = new frmEnviarFirmware();
            Assert.Equal(new[] { "Enviar Firmware", "Caminho do arquivo:", "Número do Inner:", "Ignorar versão", "Enviar", "Sair" },
                new Control[] { janela }.Concat(janela.Controls.Cast<Control>().Where(c => c.Tag != null)).Select(c => c.Text));
            string mensagem = null;
            // A WinForms timer ticks on the UI thread, even while a message box runs its own loop.
            // Each tick answers one form other than the main window; once there is none, it stops
            // the timer and closes the window, which ends Application.Run.
            var relogio = new Timer { Interval = 300 };
            relogio.Tick += (o, e) =>
            {
                Form aviso = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != janela);
                if (aviso == null)
                {
                    relogio.Stop();
                    janela.Close();
                    return;
                }
                // Mono's message box keeps its text in a private field.
                mensagem = (string)aviso.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aviso);
                aviso.Controls.OfType<Button>().Single().PerformClick();
            };
            janela.Shown += (o, e) =>
            {
                relogio.Start();
                // The timer is started first because PerformClick does not return while the
                // message box is open.
                janela.Controls.OfType<Button>().Single(b => (string)b.Tag == "1").PerformClick();
            };

            Application.Run(janela);

            Assert.Equal(Utils.ResolveResString(43), mensagem);
        }
    }
}
