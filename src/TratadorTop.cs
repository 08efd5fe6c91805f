/*
 * Reads, checks and decodes an XOR-ciphered firmware file, rebuilds its Intel HEX records into a
 * table of 256-byte rows written as text lines, and ciphers that table again with a fresh random
 * seed. ValidarArquivo reads the starting seed from a slot in the first line, chosen by a checksum
 * of the lines that follow. It then decodes the header and the records into lstDescripto and keeps
 * the trailing page lines in lstPaginas. A CriarProgMemHex method turns lstDescripto into lines of
 * six address digits plus 32 data digits, and the matching CriptografarProgMem method parses those
 * lines, fills the gaps and ciphers them into ArrayProgMemCripto, with posicaoAtual as the write
 * cursor. The checksum of that buffer then picks where the seed goes in BufferSementes, and
 * CriarArrayPaginas turns the page lines into bytes counted in 45000-byte packets.
 */
namespace AtualizadorDeFirmware
{
	using System;
	using System.Windows.Forms;
	using AtualizadorDeFirmware.Entidades;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Threading;
	using System.IO;

	public class TratadorTop
	{

        /// <summary>
        /// Four-digit hex text of the latest seed, rebuilt on each BuscaProximaSementeCripto step.
        /// </summary>
        private string strSementeHexa;
		private string strChk = "";
		private int posicaoInicialDaSemente;

		/// <summary>
		/// Prepares the Acesso2 buffer, so a new instance is ready for CriptografarProgMemAcesso2;
		/// the Acesso1 path has its own iniciarArrayAcesso1.
		/// </summary>
		public TratadorTop()
		{
			iniciarArrayAcesso2();
		}

        public int PosicaoInicialDaSemente {
            get {
                return posicaoInicialDaSemente;
            }
            set {
                posicaoInicialDaSemente = value;
            }
        }

        public List<string> LstDescripto {
            get {
                return lstDescripto;
            }
            set {
                lstDescripto = value;
            }
        }

        /// <summary>
        /// Next write index in ArrayProgMemCripto; CriptografarByte stores there and advances it,
        /// and both init methods reset it to zero.
        /// </summary>
        public int posicaoAtual { get; set; }

        public byte[] ArrayProgMemCripto { get; set; }

		public byte[] ArrayPaginas { get; set; }

        /// <summary>
        /// Number of 45000-byte packets the page bytes need, set by CriarArrayPaginas.
        /// </summary>
        public int pacoteMaximo { get; set; }

        /// <summary>
        /// Each CriptografarProgMem call sets only two bytes of this buffer, at
        /// posicaoInicialDaSemente, so the other 126 stay zero.
        /// </summary>
        private byte[] bufferSementes = new byte[128];

        public byte[] BufferSementes {
            get {
                return bufferSementes;
            }
            set {
                bufferSementes = value;
            }
        }

		public List<string> lstPaginas { get; set; }
		public ushort chkSum { get; set; }
		public int progresso { get; set; }
		public string strEnvio { get; set; }
		
		private List<string> lstDescripto = new List<string>();

		public void iniciarArrayAcesso2()
		{
            this.posicaoAtual = 0;
            // 0x1000 * 170 = 696320 bytes, a multiple of 4, so i + 3 never runs past the end while
            // the FF FF FF 00 pattern is written.
            ArrayProgMemCripto = new byte[0x1000 * 170];
            
            for (int i = 0; i < ArrayProgMemCripto.Length; i += 4) {
                ArrayProgMemCripto[i + 0] = 0xff;
                ArrayProgMemCripto[i + 1] = 0xff;
                ArrayProgMemCripto[i + 2] = 0xff;
                ArrayProgMemCripto[i + 3] = 0x00;
            
            }

		}

		/// <summary>
		/// Unlike the Acesso2 buffer, these 450000 bytes stay zero; CalcularCheckSumInnerAcesso1
		/// counts only what was written below posicaoAtual.
		/// </summary>
		public void iniciarArrayAcesso1()
		{
			posicaoAtual = 0;
			ArrayProgMemCripto = new byte[75 * 6000];
            
		}

		
		/// <summary>
		/// Returns false for a malformed record or for a header without exactly four underscore
		/// parts. Throws ExceptionInterna for an unreadable checksum, seed slot, extension or
		/// header marker; on success versao holds the three header numbers.
		/// </summary>
		public bool ValidarArquivo(string strPath, ref Produto versao) 
		{
			lstPaginas = new List<string>();
			int Qtdbytes;
			string strword;
			int checksum;
			ushort sementeAtual;
			byte[] semCab = new byte[2];

			int posicaoSemente;

			strword = "";

			string[] linhasArquivo = System.IO.File.ReadAllLines(strPath);
			//AQUI VERIFICA O CHECKSUM DO ARQUIVO;

            
			checksum = CalculaCheckSum(linhasArquivo);

            // CalculaCheckSum gives Int32.MinValue only on a hex parse error; otherwise it returns
            // a ushort sum, which is never negative.
            if (checksum < 0) {
                throw new ExceptionInterna(Utils.ResolveResString(Utils.arquivoInvalido), true);
            }

        

			posicaoSemente = (checksum % 128) * 2 * 2;

			semCab = GetSementeCabecalho(linhasArquivo[0], posicaoSemente);
			// BitConverter reads the two bytes in machine byte order, so on little-endian machines
			// the first hex pair becomes the low byte.
			sementeAtual = BitConverter.ToUInt16(semCab, 0);
			
			//Pega Cabecalho 

			 strword = DesCriptoTexto(linhasArquivo[1], ref sementeAtual);

			string extensao = Path.GetExtension(strPath);

			// Both sides are upper-cased, so ".top" and ".In3" pass as well.
			if (extensao.ToUpper() != ".IN3" && extensao.ToUpper() != ".TOP") {
                throw new ExceptionInterna(Utils.ResolveResString(Utils.arquivoInvalido), true);
            }

			// Parts 1 to 3 of the header go through Utils.Sonumeros and Convert.ToInt32 and become
			// LinhaProduto, VersaoAlta and VersaoBaixa.
			if (ValidarArquivoFW(strword, extensao)) {
                var str = strword.Split('_');
                if (str.Length == 4) {
                    versao.LinhaProduto = Convert.ToInt32(Utils.Sonumeros(str[1]));
                    versao.VersaoAlta = Convert.ToInt32(Utils.Sonumeros(str[2]));
                    versao.VersaoBaixa = Convert.ToInt32(Utils.Sonumeros(str[3]));
                } else
                    return false;
            } else
                throw new ExceptionInterna(Utils.ResolveResString(Utils.arquivoInvalido), true);

			    

			Qtdbytes = 0;

			bool paginas = true;
			// Record decoding continues the key stream the header left in sementeAtual, so lines
			// must be decoded in file order; skipping a line shifts every later key.
			for (int i = 2; i < linhasArquivo.Length; i++) {
				if (paginas && !linhasArquivo[i].Contains("****")) {
					strword = DesCriptoTexto(linhasArquivo[i], ref sementeAtual);
					//Valida formato linha
					if (!strword.Substring(0, 1).Equals(":") == true) {
						// A record must start with ':'; an empty decoded line makes Substring
						// throw instead of returning false.
						return false;
					}
					//Pega Qtd Bytes da Linha - Os dois caracteres após o :
					Qtdbytes = int.Parse(strword.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
					//Atualiza o checksum
					checksum = 0;
					// Sums the count, the two address bytes, the type, the data and the checksum
					// byte (Qtdbytes + 5 bytes) at odd positions 1 to Qtdbytes*2+9. For
					// ":00000001FF" that is 00+00+00+01+FF = 256, which passes.
					for (int idx = 2 ; idx <= Qtdbytes * 2 + 10; idx += 2) 
					{
                        checksum += int.Parse(strword.Substring(idx - 1, 2), System.Globalization.NumberStyles.HexNumber) % 256;
					}
					if (checksum % 256 != 0) {
						return false;
					}
					// Records are appended, and this method does not clear lstDescripto, while
					// lstPaginas is replaced at the start of each call.
					lstDescripto.Add(strword);
				} else {
					paginas = false;
					if (!linhasArquivo[i].Contains("***")) {
						// The first line containing "****" switches every later line to this
						// branch, so page lines are kept as raw hex text and never decoded; lines
						// with "***" are dropped.
						lstPaginas.Add(linhasArquivo[i]);
					}
				}

			}

            return true;
		}

		/// <summary>
		/// Builds 256-byte rows from the lstDescripto data records and writes each row into
		/// progMemAux as 16 lines, growing the array one slot at a time. The last lstDescripto
		/// entry is not parsed, and the method ends by resetting the cipher buffer.
		/// </summary>
		public void CriarProgMemHexAcesso2(ref string[] progMemAux)
		{
			int RowStartAddrHigh = 0;
			int RowStartAddr = 0;
			int LineAddrHigh = 0;
			int LineAddr = 0;
			int OutAddr = 0;
			int excedente = 0;
			int endBloco = 0;
			int linhasDoBloco = 0;
			byte LineDataCount = 0;
			byte LineType = 0;
			byte DATAVAL = 0;
			byte[] RowData = new byte[500];
			byte[] RowData2 = new byte[17];
			string OutLine = null;
			int i = 0;
			int o = 0;
			bool emptyRow = false;
			long Count = 0;
			List<HEXDATA> hexArray = new List<HEXDATA>();

			// Pega o endereco minimo de firmware

			for (int idx = 0 ; idx <= lstDescripto.Count - 2; idx++) 
			{
				// Offsets follow the Intel HEX text layout: count at 1, 16-bit address at 3, type
				// at 7, data from 9.
				LineDataCount = byte.Parse(lstDescripto[idx].Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
				LineAddr = int.Parse(lstDescripto[idx].Substring(3, 4), System.Globalization.NumberStyles.HexNumber);
                LineAddr &= 0xFFFF;
                LineType = byte.Parse(lstDescripto[idx].Substring(7, 2), System.Globalization.NumberStyles.HexNumber);
					// Type 0 adds data, type 1 ends the scan, and type 4 sets the upper 16 bits
					// for later data records; other types are ignored.
					if ( LineType == 0)
					{
						endBloco = (LineAddrHigh * 65536) + (LineAddr & 0xFFFF);

						PreencherDadosLinha(LineAddrHigh, LineAddr, LineDataCount, idx, hexArray);
                        
						//Busca informações para calculo do loop
						RowStartAddrHigh = LineAddrHigh * 65536 + (LineAddr & 0xFFFF);
						linhasDoBloco = 16;
						//Quantidade de linhas para preencher no while das linha

					}
					else if (LineType == 1) {
						break;
					}
					else if (LineType == 4) {
						//tipo 4 é descritor da linha de endereço que será utilizado no loop
						LineAddrHigh = int.Parse(lstDescripto[idx].Substring(9, 4), System.Globalization.NumberStyles.HexNumber);
                        // A type 4 value of 0001 followed by a data record at 0x2000 gives Address
                        // 0x12000.
                        LineAddrHigh &= 0xFFFF;

				}

			}

			// The blank row pattern is FF FF FF 00 repeated; the zero bytes at every fourth
			// position are left out of the emptyRow test below.
			for (int idx = 0 ; idx <= 255; idx++) {
				if ((idx + 1) % 4 == 0) 
				{
					RowData[idx] = 0;
				} else 
				{
					RowData[idx] = 255;
				}
			}
			// Throws if no data record was found; masking with 0xFFFF00 aligns the first row down
			// to 256 bytes, so 0x2034 gives 0x2000.
			RowStartAddr = hexArray[0].Address & 0xFFFF00;
			emptyRow = true;
            Count = 0;
			for (int idx = 0 ; idx < hexArray.Count; idx++) {
				// The mask 33488896 (0x1FF0000) keeps address bits 16 to 24, so only records with
				// a high part of 0 to 0xFD are placed and the rest are skipped.
				RowStartAddrHigh = (hexArray[idx].Address & 33488896) / 65536;
				//Se atender os parametros
				if (RowStartAddrHigh >= 0 & RowStartAddrHigh <= 0xfd) {
					// A record more than 255 bytes past the row start closes the row; here the row
					// is written even when emptyRow is set, and a new row starts at the record's
					// aligned address.
					if (hexArray[idx].Address - RowStartAddr > 255) {
						OutAddr = RowStartAddr;
						o = 0;
						FormatarLinhaHEX(ref progMemAux, ref OutAddr, RowData, ref OutLine, ref o, ref Count);

						emptyRow = true;
						RowStartAddr = hexArray[idx].Address & 0xFFFF00;
						o = 0;
						for (int iRow = 0 ; iRow <= 255; iRow++) {
							if ((iRow + 1) % 4 == 0) {
								RowData[iRow] = 0;
							} else {
								RowData[iRow] = 255;
							}
						}
						// Bytes that spilled past the end of the previous row go to the start of
						// the new row and count toward emptyRow under the same every-fourth-byte
						// rule.
						for (int iRow = 0 ; iRow <= excedente - 1; iRow++) {
							RowData[iRow] = RowData2[iRow];
							if ((iRow + 1) % 4 != 0 && RowData2[iRow] != 255) {
								emptyRow = false;
							}
						}
						excedente = 0;

					}
					if (hexArray[idx].Address + hexArray[idx].DatLen - RowStartAddr > 255) {
						// Spill example: offset 0xF8 with 16 bytes gives 248 + 16 - 256 = 8, so
						// DatLen drops to 8 and bytes 8 to 15 move to RowData2, which has 17
						// slots.
						excedente = (255 & hexArray[idx].Address) + hexArray[idx].DatLen - 256;
						hexArray[idx].DatLen = hexArray[idx].DatLen - excedente;
						for (int iRow = 0 ; iRow <= excedente - 1; iRow++) {
							RowData2[iRow] = Convert.ToByte(hexArray[idx].Data.Substring(iRow * 2 + (hexArray[idx].DatLen * 2), 2), 16);
						}
					}
					// The write offset is the low address byte; on a parse or index error the
					// message goes to the console and the rest of that record is skipped.
					i = (hexArray[idx].Address & 255);

                    try
                    {
                    for (int iRow = 0 ; iRow < hexArray[idx].DatLen; iRow++) {
						RowData[i] = byte.Parse(hexArray[idx].Data.Substring(iRow * 2, 2), System.Globalization.NumberStyles.HexNumber);
						i++;
						if ((iRow + 1) % 4 != 0) {
							DATAVAL = byte.Parse(hexArray[idx].Data.Substring(iRow * 2, 2), System.Globalization.NumberStyles.HexNumber);
							if (DATAVAL != 255) {
								emptyRow = false;
							}
						}
                    }
                    }
                    catch (Exception err)
                    {
                        Console.WriteLine(err.Message);
                    }

                }
			}

			// Writes the row still open, whatever emptyRow holds.
			EscreverUltimaLinha(ref progMemAux, RowStartAddr, RowData, OutLine, Count, emptyRow);
			// Resets posicaoAtual and refills the cipher buffer, so CriptografarProgMemAcesso2
			// starts from the blank pattern.
			iniciarArrayAcesso2();
		}

		/// <summary>
		/// Expects posicaoAtual at 0 and a fresh buffer, as left by the constructor or
		/// CriarProgMemHexAcesso2. Ciphers the lines from 0x2000 onward, then ciphers the untouched
		/// pattern bytes up to the end, so all 696320 bytes are covered.
		/// </summary>
		public void CriptografarProgMemAcesso2(BackgroundWorker worker, ref string[] linhasArquivoEntrada, int qtdLinhas)
		{

            byte[] sementeAtual = new byte[2];
			string semenInicial;
			int lngSeqCripto;
			int enderecoAtual;
			int enderecoFinalMem = 342016;
			int enderecoLinha;
			byte[] semCab = new byte[2];
            string strProgMemSemCripto = "";

            enderecoLinha = 0;
            enderecoAtual = 0x2000;
            lngSeqCripto = 0;
            chkSum = 0;
            var rnd = new Random();

            bufferSementes = new byte[128];



            lngSeqCripto = 0;
            lngSeqCripto = Convert.ToUInt16(rnd.Next(1, 65534));
            // Random.Next(1, 65534) yields 1 to 65533; a seed of 0x1A2B becomes "1A2B", and semCab
            // holds {0x1A, 0x2B}, high byte first.
            semenInicial = Utils.Right("0000" + lngSeqCripto.ToString("X"), 4);
            semCab = GetSementeCabecalho(semenInicial, 0);
            Array.Copy(semCab, 0, sementeAtual, 0, 2);
            // lngSeqCripto goes by ref, so the padding loop below continues the same key stream.
            this.ConverterLinhaToItemListaAcesso2(ref worker, linhasArquivoEntrada, sementeAtual, ref lngSeqCripto, enderecoAtual, enderecoFinalMem, enderecoLinha, strProgMemSemCripto);
            
            
            
            //Criptografa e Calcula o checksum
            for (int idx = posicaoAtual; idx < ArrayProgMemCripto.Length; idx++) {
				// idx and posicaoAtual advance together, so each remaining pattern byte is read
				// and replaced in place by its ciphered value.
				var item = ArrayProgMemCripto[idx];				
				this.CriptografarByte(ref sementeAtual, ref lngSeqCripto, item);
            }

			//Calcula o cheksun intero
			this.CalcularCheckSumInnerAcesso2();
            
			// chkSum % 64 picks one of 64 two-byte slots. A checksum of 0x0105 gives 5, so bytes
			// 10 and 11 hold the seed, low byte first.
			posicaoInicialDaSemente = (chkSum % 64) * 2;
			bufferSementes[posicaoInicialDaSemente + 1] = semCab[0];
			bufferSementes[posicaoInicialDaSemente + 0] = semCab[1];

			// The decimal digits of chkSum are read as hex: 1234 becomes 0x1234 and is stored as
			// "4660".
			strChk = Convert.ToInt32(chkSum.ToString(), 16).ToString();
        }

        /// <summary>
        /// XOR with both seed bytes equals XOR with their XOR; seed 0x1234 uses 0x12 ^ 0x34 = 0x26.
        /// The seed then advances, and a write past the buffer end throws IndexOutOfRangeException.
        /// </summary>
        private void CriptografarByte(ref byte[] seqCripto, ref int lngSeqCripto, int Aux1) 
		{

			byte textoCriptografado = Convert.ToByte(Aux1 ^ (seqCripto[0]));
			textoCriptografado = Convert.ToByte(textoCriptografado ^ (seqCripto[1]));


			BuscaProximaSementeCripto(ref seqCripto, ref lngSeqCripto);
			ArrayProgMemCripto[this.posicaoAtual++] = textoCriptografado;

		}

		/// <summary>
		/// A 16-bit sum over the whole buffer, padding included, wrapping at 0x10000; bytes 0xFF
		/// and 0x02 add up to 0x0101.
		/// </summary>
		public void CalcularCheckSumInnerAcesso2()
		{
            this.chkSum = 0;
            for (int idx = 0;  idx < this.ArrayProgMemCripto.Length; idx++) {
                this.chkSum = Convert.ToUInt16((this.chkSum + this.ArrayProgMemCripto[idx]) % 0x10000);
			}

		}

		/// <summary>
		/// Counts only the bytes written so far, unlike the Acesso2 sum over the full array.
		/// </summary>
		public void CalcularCheckSumInnerAcesso1()
		{
			chkSum = 0;
			for (int idx = 0; idx < posicaoAtual; idx++) {
				chkSum = Convert.ToUInt16((chkSum + ArrayProgMemCripto[idx]) % 0x10000);
			}
		}

		/// <summary>
		/// An .IN3 header must begin with "IN3", and one shorter than 3 characters makes Substring
		/// throw. A .TOP header needs more than 18 characters and either the exact 18-character
		/// prefix or "acesso2" in any case.
		/// </summary>
		private bool ValidarArquivoFW(string infoArquivo, string extensao)
		{
            if (extensao.ToUpper() == ".IN3")
            {
                if (infoArquivo.Substring(0, 3) == "IN3")
                    return true;
            } else
            {
                if (infoArquivo.Length > 18)
                    if (infoArquivo.Substring(0, 18) == "Inner Acesso 1.1.0")
                        return true;
                if (infoArquivo.Length > 18)
                    if (infoArquivo.ToLower().Contains("acesso2"))
                        return true;
            }
			
			return false;
		}

		/// <summary>
		/// Writes all 256 bytes of RowData as 16 lines, starting at Count. Count is a copy, so the
		/// caller's counter does not move.
		/// </summary>
		private static void EscreverUltimaLinha(ref string[] progMemAux, int RowStartAddr, byte[] RowData, string OutLine, long Count, bool emptyRow)
		{
			int iGrava = 0;
			while (iGrava < 256) { 
				if (iGrava % 16 == 0) {
					OutLine = Utils.Right("000000" + RowStartAddr.ToString("X"), 6);

				}
				OutLine = OutLine + Utils.Right("00" + RowData[iGrava].ToString("X"), 2);
				RowStartAddr++;
				iGrava++;
				// The non-short-circuit & joins two bools; iGrava is never 0 after the increment,
				// so every 16th byte completes a line.
				if (iGrava % 16 == 0 & iGrava != 0) {
					try
					{
					// The array grows by exactly one slot when it is full, so each line written
					// past its first length reallocates it.
					if (Count >= progMemAux.Length)
						Array.Resize(ref progMemAux, (int)Count + 1);
					progMemAux[Count++] = OutLine;
					}
					catch (Exception err)
					{
						Console.WriteLine(err);
					}
				}

			}
        }





        /// <summary>
        /// Each line must be 6 address digits plus 32 data digits. A line at or above 0x2000 that
        /// matches enderecoAtual is ciphered, gaps are filled with FF lines, and lines behind
        /// enderecoAtual are dropped. A null line counts as address 0 and is skipped.
        /// </summary>
        private void ConverterLinhaToItemListaAcesso2(ref BackgroundWorker worker, string[] linhasArquivoEntrada, byte[] seqCripto, ref int lngSeqCripto, int enderecoAtual, int enderecoFinalMem, int enderecoLinha, string strProgMemSemCripto) {
            for (int idx = 0;  idx <= linhasArquivoEntrada.Length - 1; idx++) {
                // Sleeps 10 ms every 15 lines and reports every 1000 lines; progresso is not reset
                // here, so it keeps counting across calls.
                if (idx % 15 == 0) {
                    Thread.Sleep(10);
                }
                if (idx % 1000 == 0) {
                    worker.ReportProgress(this.progresso++);
                }

                if (linhasArquivoEntrada[idx] != null) {
                    enderecoLinha = Convert.ToInt32(linhasArquivoEntrada[idx].Substring(0, 6), 16);
                } else
                    enderecoLinha = 0;

                if (enderecoLinha >= (8 * 1024)) {
                    if (enderecoLinha == enderecoAtual)
                    {
                        strProgMemSemCripto += linhasArquivoEntrada[idx].Substring(6, 32);

                        CriptoLinha(linhasArquivoEntrada[idx].Substring(6, 32), ref seqCripto, ref lngSeqCripto);
                        enderecoAtual += 16;
                    }
                    else
                    {
                        // Expecting 0x2000 and seeing 0x2030 ciphers FF lines for 0x2000, 0x2010
                        // and 0x2020 first. An address that is not on a 16-byte step overshoots,
                        // and that line is dropped.
                        while (enderecoLinha > enderecoAtual) {
                            //Preenche linha
                            strProgMemSemCripto += "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF";
                            CriptoLinha("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF", ref seqCripto, ref lngSeqCripto);
                            enderecoAtual += 16;
                        }
                        if (enderecoLinha == enderecoAtual)
                        {
                            strProgMemSemCripto += linhasArquivoEntrada[idx].Substring(6, 32);
                            CriptoLinha(linhasArquivoEntrada[idx].Substring(6, 32), ref seqCripto, ref lngSeqCripto);
                            enderecoAtual += 16;
                        }
                    }
                } else {
                    Console.WriteLine("");
                }
            }
        }


        /// <summary>
        /// Decodes hex pairs with the same key stream CriptoLinha uses and appends each byte as a
        /// char to strLinhaOut; an odd-length input makes the last Substring throw.
        /// </summary>
        private void DescriptoLinha(ref string strLinhaIn, ref byte[] SementeCripto, ref string strLinhaOut, ref int lngSementeCripto) 
		{
			byte DATAVAL_BYTE;
			
			int Contador = 1;

					while(Contador <= strLinhaIn.Length) 
					{

						//DESCRIPTOGRAFA
						DATAVAL_BYTE = Convert.ToByte(Utils.ToBase10(strLinhaIn.Substring(Contador - 1, 2), 16) ^ (SementeCripto[0]));
						DATAVAL_BYTE = Convert.ToByte(DATAVAL_BYTE ^ (SementeCripto[1]));
						strLinhaOut += (char)DATAVAL_BYTE;

						
						BuscaProximaSementeCripto(ref SementeCripto, ref lngSementeCripto);
						Contador += 2;
					}
		}

		/// <summary>
		/// The ushort is promoted to int: 65535 * 29972 = 1964215020 stays below Int32.MaxValue,
		/// and the remainder below 63703 fits a ushort.
		/// </summary>
		private ushort BuscaProximaSemente(ushort semente)
		{
			return Convert.ToUInt16(semente * 29972 % 63703);
		}

		/// <summary>
		/// Reads two bytes of hex text at character pos; any parse or range error is logged and
		/// becomes ExceptionInterna.
		/// </summary>
		private byte[] GetSementeCabecalho(string cabecalho, int pos)
		{
			byte[] ret = new byte[2];
			try
			{
				ret[0] = byte.Parse(cabecalho.Substring(pos, 2), System.Globalization.NumberStyles.HexNumber);
				ret[1] =  byte.Parse(cabecalho.Substring(pos + 2, 2), System.Globalization.NumberStyles.HexNumber);
			}
			catch
			{
				Console.WriteLine("Atenção. Erro ao recuperar semente da criptografia.");
				throw new ExceptionInterna(Utils.ResolveResString(Utils.arquivoInvalido), true);
			}
			return ret;
		}

        private int CalculaCheckSum(string[] linhasArq)
        {
            ushort retorno = 0;
            byte txt = 0;

            try
            {
                for (int i = 1; i < linhasArq.Length; i++)
                {
                    if (linhasArq[i].Contains("***")) break;
                    var linhaTXT = linhasArq[i];
                    for (int j = 0; j < linhaTXT.Length / 2; j++)
                    {
                        txt = byte.Parse(linhaTXT.Substring(j*2, 2), System.Globalization.NumberStyles.HexNumber);
                        retorno += txt;
                    }
                }
            }
            catch
            {
                return Int32.MinValue;
            }

            return retorno;
        }

        /// <summary>
        /// Because both seed bytes are XORed, the byte order from GetBytes does not change the
        /// result. The seed advances once per byte and is handed back by ref for the next line, and
        /// each output char is 0 to 255.
        /// </summary>
        private string DesCriptoTexto(string texto, ref ushort sequenciaCripto)
        {
            var txt = new byte[texto.Length / 2];
            var textoDescripto = new byte[texto.Length / 2];
            byte caractere;
            short i;
            string retorno = "";
            for (int j = 0; j < texto.Length / 2; j++)
            {
                txt[j] = byte.Parse(texto.Substring(j*2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            i = 0;
            foreach (var c in txt)
            {
                caractere = (byte)(c ^ BitConverter.GetBytes(sequenciaCripto)[1]);
                caractere = (byte)(caractere ^ BitConverter.GetBytes(sequenciaCripto)[0]);
                textoDescripto[i] = caractere;
                sequenciaCripto = BuscaProximaSemente(sequenciaCripto);
                i++;
            }

            foreach (var c in textoDescripto)
            {
                retorno += ((char)c).ToString();
            }
            return retorno;
        }

        /// <summary>
        /// Starting below 65534, the int product stays below Int32.MaxValue. The new seed is split
        /// through four-digit hex text into the high byte at [0] and the low byte at [1].
        /// </summary>
        private void BuscaProximaSementeCripto(ref byte[] SementeCripto, ref int lngSementeCripto)
		{

			lngSementeCripto = (lngSementeCripto * 29972) % 63703;

			strSementeHexa = Utils.Right("0000" + lngSementeCripto.ToString("X"), 4);
			SementeCripto[0] = byte.Parse(strSementeHexa.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            SementeCripto[1] = byte.Parse(strSementeHexa.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);

		}

		/// <summary>
		/// Emits RowData from index j to 255 as lines of six address digits plus 16 bytes; OutAddr
		/// 0x2000 starts "002000". From j = 0, OutAddr ends 256 higher and Count grows by 16. An
		/// error is printed and ends the row.
		/// </summary>
		private static void FormatarLinhaHEX(ref string[] progMemAux, ref int OutAddr, byte[] RowData, ref string OutLine, ref int j, ref long Count)
		{
			try
			{
				while (j < 256)
				{
					if (j % 16 == 0)
					{
						OutLine = Utils.Right("000000" + OutAddr.ToString("X"), 6);
					}
					OutLine += Utils.Right("00" + RowData[j].ToString("X"), 2);
					OutAddr++;
					j++;

					if (j % 16 == 0 & j != 0)
					{
						if (Count >= progMemAux.Length)
						{
							Array.Resize(ref progMemAux, (int)Count + 1);
						}
						progMemAux[Count++] = OutLine;
					}
				}

			}
			catch (Exception err)
			{
				Console.WriteLine(err.Message);
			}

		}

        /// <summary>
        /// The data field starts at character 9, after ':', the count, the address and the type,
        /// and holds 2 * LineDataCount digits.
        /// </summary>
        private void PreencherDadosLinha(int LineAddrHigh, int LineAddr, byte LineDataCount, int i, List<HEXDATA> hexArray) {
            HEXDATA itemAS = new HEXDATA();
            itemAS.Address = (((LineAddrHigh * 65536) + (LineAddr & 0xFFFF)));
            itemAS.Data = lstDescripto[i].Substring(9, 2 * LineDataCount);
            itemAS.DatLen = LineDataCount;
            hexArray.Add(itemAS);
        }

        /// <summary>
        /// Gives the same record as PreencherDadosLinha; the Acesso1 path calls this one.
        /// </summary>
        private void PreencherHexdata(int LineAddrHigh, int LineAddr, byte LineDataCount, int i, List<HEXDATA> hexArray) {
            HEXDATA itemAS = new HEXDATA();
            itemAS.Address = (((LineAddrHigh * 65536) + (LineAddr & 0xFFFF)));
            itemAS.Data = lstDescripto[i].Substring(9, 2 * LineDataCount);
            itemAS.DatLen = LineDataCount;
            hexArray.Add(itemAS);
        }

        /// <summary>
        /// Each pair of hex digits is one byte ciphered in order, so 32 digits give 16 bytes and 16
        /// key-stream steps.
        /// </summary>
        private void CriptoLinha(string strLinhaIn, ref byte[] SementeCripto, ref int lngSementeCripto) {
            var Contador = 1;
            int DATAVAL_BYTE = 0;
            while (Contador <= strLinhaIn.Length) {
                DATAVAL_BYTE = Convert.ToInt32(strLinhaIn.Substring(Contador - 1, 2), 16);
                CriptografarByte(ref SementeCripto, ref lngSementeCripto, DATAVAL_BYTE);
                Contador += 2;
            }
        }


        /// <summary>
        /// Parses records and builds rows the same way as the Acesso2 method. A finished row is
        /// written only if it has a byte other than 0xFF outside every fourth position, and the
        /// cipher buffer is not reset afterwards.
        /// </summary>
        public void CriarProgMemHexAcesso1(ref string[] progMemAux)
        {
            int RowStartAddrHigh = 0;
            int RowStartAddr = 0;
            int LineAddrHigh = 0;
            int LineAddr = 0;
            int OutAddr = 0;
            int j = 0;
            byte LineDataCount = 0;
            byte LineType = 0;
            byte DATAVAL = 0;
            byte[] RowData = new byte[500];
            byte[] RowData2 = new byte[17];
            string OutLine = null;
            int i = 0;
            int excedente = 0;

            bool emptyRow = false;

            long Count = 0;
            List<HEXDATA> hexArray = new List<HEXDATA>();


            for (int idx = 0; idx <= lstDescripto.Count - 2; idx++)
            {

                //Pega quantidade de bytes da linha
                LineDataCount = byte.Parse(lstDescripto[idx].Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
                //Pega endereço da linha
                LineAddr = int.Parse(lstDescripto[idx].Substring(3, 4), System.Globalization.NumberStyles.HexNumber);
                LineAddr = (LineAddr & 0xFFFF);
                //Pega tipo da linha
                LineType = byte.Parse(lstDescripto[idx].Substring(7, 2), System.Globalization.NumberStyles.HexNumber);


                if (LineType == 0)
                {
                    PreencherHexdata(LineAddrHigh, LineAddr, LineDataCount, idx, hexArray);
                }
                else if (LineType == 1)
                {
                    break;
                }
                else if (LineType == 4)
                {
                    //tipo 4 é descritor da linha de endereço que será utilizado no loop
                    LineAddrHigh = int.Parse(lstDescripto[idx].Substring(9, 4), System.Globalization.NumberStyles.HexNumber);
                    LineAddrHigh = (LineAddrHigh & 0xFFFF);
                }

            }

            for (int idx = 0; idx <= 255; idx++)
            {
                if ((idx + 1) % 4 == 0)
                {
                    RowData[idx] = 0;
                }
                else
                {
                    RowData[idx] = 255;
                }
            }



            RowStartAddr = hexArray[0].Address & 0xFFFF00;
            emptyRow = true;
            for (int idx = 0; idx <= hexArray.Count - 1; idx++)
            {
                RowStartAddrHigh = (hexArray[idx].Address & 33488896) / 65536;
                //Se atender os parametros
                if (RowStartAddrHigh >= 0 & RowStartAddrHigh <= 253)
                {
                    if (hexArray[idx].Address - RowStartAddr > 255)
                    {
                        OutAddr = RowStartAddr;
                        j = 0;
                        if (!emptyRow)
                        {
                            FormatarLinhaHEX(ref progMemAux, ref OutAddr, RowData, ref OutLine, ref j, ref Count);
                            emptyRow = true;
                        }
                        RowStartAddr = hexArray[idx].Address & 0xFFFF00;
                        j = 0;
                        for (int jx = 0; jx <= 255; jx++)
                        {
                            if ((jx + 1) % 4 == 0)
                            {
                                RowData[jx] = 0;
                            }
                            else
                            {
                                RowData[jx] = 255;
                            }
                        }
                        for (int jx = 0; jx <= excedente - 1; jx++)
                        {
                            RowData[jx] = RowData2[jx];

                            if ((jx + 1) % 4 != 0 && RowData2[jx] != 255)
                            {
                                emptyRow = false;
                            }
                        }
                        excedente = 0;

                    }
                    if (hexArray[idx].Address + hexArray[idx].DatLen - RowStartAddr > 255)
                    {
                        excedente = (255 & hexArray[idx].Address) + hexArray[idx].DatLen - 256;
                        hexArray[idx].DatLen = hexArray[idx].DatLen - excedente;
                        for (int jx = 0; jx <= excedente - 1; jx++)
                        {
                            RowData2[jx] = Convert.ToByte(hexArray[idx].Data.Substring(jx * 2 + (hexArray[idx].DatLen * 2), 2), 16);
                        }
                    }
                    i = (hexArray[idx].Address & 255);

                    try
                    {
                    for (int jx = 0; jx < hexArray[idx].DatLen; jx++)
                    {
						RowData[i] = byte.Parse(hexArray[idx].Data.Substring(jx * 2, 2), System.Globalization.NumberStyles.HexNumber);
						i++;
						if ((jx + 1) % 4 != 0)
						{
							DATAVAL = byte.Parse(hexArray[idx].Data.Substring(jx * 2, 2), System.Globalization.NumberStyles.HexNumber);
							if (DATAVAL != 255)
							{
								emptyRow = false;
							}
						}
					}
                    }
                    catch (Exception err)
                    {
                        Console.WriteLine(err.Message);
                    }

                }
                
                // This call runs after each record, inside the loop, even for records skipped by
                // the high-address test. It starts at the unchanged Count, so the open row's 16
                // lines are rewritten until a flush moves Count on.
                EscreverUltimaLinha(ref progMemAux, RowStartAddr, RowData, OutLine, Count, emptyRow);
            }

        }

        /// <summary>
        /// Like the Acesso2 path, but starting at 0x1800 with no padding to the buffer end, so the
        /// checksum covers only the bytes written. Expects ArrayProgMemCripto and posicaoAtual
        /// prepared, for example by iniciarArrayAcesso1.
        /// </summary>
        public void CriptografarProgMemAcesso1(BackgroundWorker worker, ref string[] linhasArquivoEntrada, int qtdLinhas)
        {
            byte[] sementeAtual = new byte[2];
            string semenInicial;
            int lngSeqCripto;
            int enderecoAtual;
            int enderecoFinalMem = 342016;
            int enderecoLinha;
            byte[] semCab = new byte[2];
            string strProgMemSemCripto = "";

            enderecoLinha = 0;
            enderecoAtual = 0x1800;
            var rnd = new Random();

            bufferSementes = new byte[128];

            lngSeqCripto = 0;
            lngSeqCripto = Convert.ToUInt16(rnd.Next(1, 65534));
            semenInicial = Utils.Right("0000" + lngSeqCripto.ToString("X"), 4);
            semCab = GetSementeCabecalho(semenInicial, 0);
            Array.Copy(semCab, 0, sementeAtual, 0, 2);
            // lngSeqCripto goes by value, so the converter advances its own copy, while the
            // sementeAtual array is changed in place.
            this.ConverterLinhaToItemListaAcesso1(worker, linhasArquivoEntrada, sementeAtual, lngSeqCripto, enderecoAtual, enderecoFinalMem, enderecoLinha, strProgMemSemCripto);

            //Calcula o cheksun intero
            this.CalcularCheckSumInnerAcesso1();

            posicaoInicialDaSemente = (chkSum % 64) * 2;
            bufferSementes[posicaoInicialDaSemente + 1] = semCab[0];
            bufferSementes[posicaoInicialDaSemente + 0] = semCab[1];

            strChk = Convert.ToInt32(chkSum.ToString(), 16).ToString();
        }

        private void ConverterLinhaToItemListaAcesso1(BackgroundWorker worker, string[] linhasArquivoEntrada, byte[] seqCripto, int lngSeqCripto, int enderecoAtual, int enderecoFinalMem, int enderecoLinha, string strProgMemSemCripto) {
            for (int idx = 0; idx <= linhasArquivoEntrada.Length - 1; idx++) {
                // Sleeps every 20 lines here, not every 15.
                if (idx % 20 == 0) {
                    Thread.Sleep(10);
                }
                if (idx % 1000 == 0) {
                    worker.ReportProgress(this.progresso++);
                }

                if (linhasArquivoEntrada[idx] != null) {
                    enderecoLinha = int.Parse(linhasArquivoEntrada[idx].Substring(0, 6), System.Globalization.NumberStyles.HexNumber);
                } else
                    enderecoLinha = 0;

                // Only addresses from 0x1800 to 342016 (0x53800) are ciphered; lines outside that
                // range are skipped.
                if (enderecoLinha >= 0x1800 && enderecoLinha <= enderecoFinalMem) {
                    if (enderecoLinha == enderecoAtual)
                    {
                        strProgMemSemCripto += linhasArquivoEntrada[idx].Substring(6, 32);

                        CriptoLinha(linhasArquivoEntrada[idx].Substring(6, 32), ref seqCripto, ref lngSeqCripto);
                        enderecoAtual += 16;
                    }
                    else
                    {
                        while (enderecoLinha > enderecoAtual) {
                            //Preenche linha
                            strProgMemSemCripto += "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF";
                            CriptoLinha("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF", ref seqCripto, ref lngSeqCripto);
                            enderecoAtual += 16;
                        }
                        if (enderecoLinha == enderecoAtual)
                        {
                            strProgMemSemCripto += linhasArquivoEntrada[idx].Substring(6, 32);
                            CriptoLinha(linhasArquivoEntrada[idx].Substring(6, 32), ref seqCripto, ref lngSeqCripto);
                            enderecoAtual += 16;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// pacoteMaximo is the length divided by 45000, rounded up: 90000 bytes give 2 and 90001
        /// give 3. When lstPaginas is null the array becomes empty and pacoteMaximo keeps its old
        /// value.
        /// </summary>
        public void CriarArrayPaginas()
        {
            List<byte> listaPaginas = new List<byte>();
            if (lstPaginas != null)
            {
                foreach (var item in lstPaginas)
                {
                    // An odd-length page line makes the last Substring throw.
                    for (var i = 0; i < item.Length; i += 2)
                    {
                        listaPaginas.Add(byte.Parse(item.Substring(i, 2), System.Globalization.NumberStyles.HexNumber));
                    }
                }
                this.ArrayPaginas = listaPaginas.ToArray();
                var div = ArrayPaginas.Length / 45000;
                int mod;
                if (ArrayPaginas.Length % 45000 == 0)
                {
                    mod = 0;
                }
                else
                {
                    mod = 1;
                }
                pacoteMaximo = div + mod;

            } else
            {
                ArrayPaginas = new byte[0];
            }
        }

        /// <summary>
        /// StreamWriter on a stream writes UTF-8 without a byte order mark. The writer is flushed
        /// but not disposed, because disposing it would close the stream too, and the position goes
        /// back to 0 for reading.
        /// </summary>
        public static Stream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

    }
}
