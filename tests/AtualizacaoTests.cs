using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AtualizadorDeFirmware.Entidades;
using SimuladorInner;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AtualizadorDeFirmware.Tests
{
    /// <summary>
    /// Each run goes through frmProgresso and InnerBI as the main window joins them, with the
    /// terminal stand-in on loopback at port 3570.
    /// </summary>
    public class AtualizacaoTests : IDisposable
    {
        private readonly string pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private Terminal terminal;
        /// <summary>
        /// One label is given to every frmProgresso the test opens; its text and colour are what
        /// the assertions read.
        /// </summary>
        private Label status = new Label();
        private frmProgresso progresso;

        public AtualizacaoTests()
        {
            Directory.CreateDirectory(pasta);
            Utils.idioma = "Portugues";
        }

        public void Dispose()
        {
            // Tests that never start a terminal leave this null.
            if (terminal != null)
                terminal.Parar();
            Directory.Delete(pasta, true);
        }

        private void Conectar(byte linha, byte alta, byte baixa, string placa = null, byte tipoModuloBio = 0)
        {
            // With TempoApagar at 300, command 246 reports the erase as done 300 ms after command
            // 190 instead of 1500 ms. Registro is silenced.
            terminal = new Terminal { LinhaProduto = linha, VersaoAlta = alta, VersaoBaixa = baixa, Placa = placa, TipoModuloBio = tipoModuloBio, TempoApagar = 300, Registro = _ => { } };
            terminal.Iniciar();
        }

        private string Acesso1(string versao)
        {
            return ArquivoFirmware.Criar(pasta, "a1.top", "Inner Acesso 1.1.0_14_" + versao, ArquivoFirmware.Registros(0x1800, 2));
        }

        private string Acesso2(string versao)
        {
            return ArquivoFirmware.Criar(pasta, "a2.top", "Inner Acesso2 2.0_18_" + versao, ArquivoFirmware.Registros(0x2000, 2));
        }

        /// <summary>
        /// ShowDialog returns only once the form closes, so the label holds the final status.
        /// </summary>
        private string Executar(string arquivo, bool ignorarVersao = false)
        {
            progresso = new frmProgresso(1, arquivo, status, ignorarVersao);
            progresso.ShowDialog();
            return status.Text;
        }

        /// <summary>
        /// The run ends once the signature is written; the terminal's verdict follows.
        /// </summary>
        private bool? Assinatura()
        {
            // Polls up to 50 times at 100 ms, about 5 s; null means command 192 did not reach the
            // terminal in that time.
            for (int i = 0; i < 50 && terminal.AssinaturaAceita == null; i++)
                Thread.Sleep(100);
            return terminal.AssinaturaAceita;
        }

        [Fact]
        public void Acesso2ComPaginasAtualizaEOInnerAceitaAAssinatura()
        {
            Conectar(18, 5, 2);
            var paginas = Enumerable.Range(0, 50).Select(i => string.Concat(Enumerable.Repeat(i.ToString("X2"), 1000))).ToList();
            string arquivo = ArquivoFirmware.Criar(pasta, "a2.top", "Inner Acesso2 2.0_18_06_01", ArquivoFirmware.Registros(0x2000, 3), paginas);

            Assert.Equal(Utils.ResolveResString(28).Replace("|1", "6.01"), Executar(arquivo));
            Assert.Equal(DialogResult.OK, progresso.DialogResult);
            Assert.True(Assinatura());
        }

        [Fact]
        public void Acesso1ComPlaca5060EVersaoIgualIgnoradaAtualiza()
        {
            // The terminal has the same version as the file (5.03), so the run goes on only
            // because ignorarVersao is true. Board code 80 is 5060 in the 17-byte answer.
            Conectar(14, 5, 3, "80");

            Assert.Equal(Utils.ResolveResString(28).Replace("|1", "5.03"), Executar(Acesso1("05_03"), true));
            Assert.True(Assinatura());
        }

        [Fact]
        public void In3ComPlacaSM25Atualiza()
        {
            Conectar(18, 5, 0, "SM25", 1);
            string arquivo = ArquivoFirmware.Criar(pasta, "fw.in3", "IN3_18_06_00", ArquivoFirmware.Registros(0x2000, 1));

            Assert.Equal(Utils.ResolveResString(28).Replace("|1", "6.00"), Executar(arquivo));
            Assert.True(Assinatura());
        }

        [Fact]
        public void PacoteRecusadoPeloInnerEEnviadoDeNovo()
        {
            Conectar(18, 5, 2);
            // The first command 191 gets a NACK, so finishing requires the packet to be sent
            // again.
            terminal.RecusarUmaVez = 191;

            Assert.Equal(Utils.ResolveResString(28).Replace("|1", "6.01"), Executar(Acesso2("06_01")));
            Assert.True(Assinatura());
        }

        [Fact]
        public void ArquivoInvalidoNaoContataOInner()
        {
            // No terminal is started: the unknown header must be refused by file validation alone.
            string arquivo = ArquivoFirmware.Criar(pasta, "x.top", "Outro equipamento_18_06_01", ArquivoFirmware.Registros(0x2000, 1));

            Assert.Equal(Utils.ResolveResString(35), Executar(arquivo));
            Assert.Equal(Color.Red, status.ForeColor);
        }

        [Fact]
        public void SemInnerFalhaAConexaoDepoisDaEspera()
        {
            Assert.Equal(Utils.ResolveResString(34), Executar(Acesso2("06_01")));
            Assert.Equal(DialogResult.Cancel, progresso.DialogResult);
        }

        private static string Mensagem(int id)
        {
            return Utils.ResolveResString(id) + "\r\n\n";
        }

        public static IEnumerable<object[]> Recusas()
        {
            // MemberData calls this static method outside any test instance, so it sets the
            // language itself.
            Utils.idioma = "Portugues";
            // terminal: line, version, board, board type, records, users; file version; label; ignore box
            yield return new object[] { 18, 6, 1, null, 0, 0, 0, "18_06_01", Mensagem(37), true };
            yield return new object[] { 18, 6, 2, null, 0, 0, 0, "18_06_01", Mensagem(38), true };
            yield return new object[] { 14, 5, 0, null, 0, 0, 0, "18_06_01", Mensagem(39), false };
            // Row 4: three records, reported by command 235. Row 5: board 48. Row 6: SM25 with a
            // 5.01 file. Row 7: ten users, reported by the biometric read for request 3.
            yield return new object[] { 14, 5, 0, null, 0, 3, 0, "14_06_01", Mensagem(33), false };
            yield return new object[] { 18, 5, 0, "48", 0, 0, 0, "18_06_01", Mensagem(45).Replace("|1", "incompatível"), false };
            yield return new object[] { 18, 5, 0, "SM25", 1, 0, 0, "18_05_01", Utils.ResolveResString(48).Replace("|1", "LC") + Mensagem(49).Replace("|2", "5.1"), false };
            yield return new object[] { 18, 4, 0, "5060", 1, 0, 10, "18_05_01", Mensagem(46), false };
        }

        [Theory]
        [MemberData(nameof(Recusas))]
        public void RecusasParamAntesDeApagar(int linha, int alta, int baixa, string placa, int tipo, int bilhetes, int usuarios, string versao, string esperado, bool habilitaIgnorar)
        {
            Conectar((byte)linha, (byte)alta, (byte)baixa, placa, (byte)tipo);
            terminal.Bilhetes = (short)bilhetes;
            terminal.Usuarios = (short)usuarios;
            // Versions starting with 14 take the Acesso1 file, all others Acesso2; Substring(3)
            // turns 18_06_01 into 06_01. The file's line comes from the header, not from these
            // digits.
            string arquivo = versao.StartsWith("14") ? Acesso1(versao.Substring(3)) : Acesso2(versao.Substring(3));

            Assert.Equal(esperado, Executar(arquivo));
            Assert.Equal(habilitaIgnorar, progresso.HabilitaIgnorarVersao);
            Assert.Equal(DialogResult.Cancel, progresso.DialogResult);
            // AssinaturaAceita is set only by command 192, so null shows that no signature was
            // sent.
            Assert.Null(terminal.AssinaturaAceita);
        }
    }
}
