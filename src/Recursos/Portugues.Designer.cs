namespace AtualizadorDeFirmware.Recursos {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Portugues {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Portugues() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por esta classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AtualizadorDeFirmware.Recursos.Portugues", typeof(Portugues).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta segurança.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em consultar os dados de identificação do firmware..
        /// </summary>
        internal static string A001 {
            get {
                return ResourceManager.GetString("A001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em consultar a versão do firmware..
        /// </summary>
        internal static string A002 {
            get {
                return ResourceManager.GetString("A002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Esse firmware não é compatível com o sistema..
        /// </summary>
        internal static string A003 {
            get {
                return ResourceManager.GetString("A003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Desejar versão da antena iNNER .
        ///        Atual:.
        /// </summary>
        internal static string A004 {
            get {
                return ResourceManager.GetString("A004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha na conexão com o módulo biométrico..
        /// </summary>
        internal static string A005 {
            get {
                return ResourceManager.GetString("A005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Desejar
        ///       Atual:
        ///      Desejar:
        ///      Atual:.
        /// </summary>
        internal static string A006 {
            get {
                return ResourceManager.GetString("A006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Verifique as informações do módulo biometrico..
        /// </summary>
        internal static string A007 {
            get {
                return ResourceManager.GetString("A007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Atualização concluida
        ///        Desligar módulo biométrico e ligar novamente
        ///        Aguardar processo finalizar e módulo desligará automáticamente
        ///        Atualização de firmware finalizada .
        /// </summary>
        internal static string A008 {
            get {
                return ResourceManager.GetString("A008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em preparar dados para enviar..
        /// </summary>
        internal static string A009 {
            get {
                return ResourceManager.GetString("A009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Esperando o módulo bio entrar em modo de atualização....
        /// </summary>
        internal static string A010 {
            get {
                return ResourceManager.GetString("A010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Tentativa de Conexão..
        /// </summary>
        internal static string A011 {
            get {
                return ResourceManager.GetString("A011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Aguardando iniciar o módulo biométrico..
        /// </summary>
        internal static string A012 {
            get {
                return ResourceManager.GetString("A012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha ao entrar em modo de atualização..
        /// </summary>
        internal static string A013 {
            get {
                return ResourceManager.GetString("A013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em confirmar modo de atualização..
        /// </summary>
        internal static string A014 {
            get {
                return ResourceManager.GetString("A014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em confirmar versão do sistema..
        /// </summary>
        internal static string A015 {
            get {
                return ResourceManager.GetString("A015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Comando para estabelecer conexão enviado....
        /// </summary>
        internal static string A016 {
            get {
                return ResourceManager.GetString("A016", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Tentativa de conexão Nº .
        /// </summary>
        internal static string A017 {
            get {
                return ResourceManager.GetString("A017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Comando de início do processo de atualização enviado....
        /// </summary>
        internal static string A018 {
            get {
                return ResourceManager.GetString("A018", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Comando de versão do sistema enviado....
        /// </summary>
        internal static string A019 {
            get {
                return ResourceManager.GetString("A019", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha na identificação do módulo, verifique as configurações..
        /// </summary>
        internal static string A020 {
            get {
                return ResourceManager.GetString("A020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Identificando módulo biométrico....
        /// </summary>
        internal static string A021 {
            get {
                return ResourceManager.GetString("A021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em enviar firmware usb..
        /// </summary>
        internal static string A022 {
            get {
                return ResourceManager.GetString("A022", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em preencher os blocos..
        /// </summary>
        internal static string A023 {
            get {
                return ResourceManager.GetString("A023", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em assinar o firmware..
        /// </summary>
        internal static string A024 {
            get {
                return ResourceManager.GetString("A024", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em preparar os dados para envio do firmware..
        /// </summary>
        internal static string A025 {
            get {
                return ResourceManager.GetString("A025", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em enviar reset..
        /// </summary>
        internal static string A026 {
            get {
                return ResourceManager.GetString("A026", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Esperando apagar antigo firmware....
        /// </summary>
        internal static string A027 {
            get {
                return ResourceManager.GetString("A027", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Esperando confirmar processo de atualização....
        /// </summary>
        internal static string A028 {
            get {
                return ResourceManager.GetString("A028", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Timeout.
        /// </summary>
        internal static string A029 {
            get {
                return ResourceManager.GetString("A029", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Excesso de tentativas de comunicação com o módulo biométrico.
        /// </summary>
        internal static string A030 {
            get {
                return ResourceManager.GetString("A030", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Não conectado a nenhum modulo biométrico..
        /// </summary>
        internal static string A031 {
            get {
                return ResourceManager.GetString("A031", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Comando de apagar firmware enviado....
        /// </summary>
        internal static string A032 {
            get {
                return ResourceManager.GetString("A032", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Comando de envio de firmware, ok....
        /// </summary>
        internal static string A033 {
            get {
                return ResourceManager.GetString("A033", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a  Pacote: .
        /// </summary>
        internal static string A034 {
            get {
                return ResourceManager.GetString("A034", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Comando de envio de firmware enviado..
        /// </summary>
        internal static string A035 {
            get {
                return ResourceManager.GetString("A035", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Pacote: .
        /// </summary>
        internal static string A036 {
            get {
                return ResourceManager.GetString("A036", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Pagina: .
        /// </summary>
        internal static string A037 {
            get {
                return ResourceManager.GetString("A037", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Esperando validar apagar antigo firmware....
        /// </summary>
        internal static string A038 {
            get {
                return ResourceManager.GetString("A038", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha ao apagar antigo firmware..
        /// </summary>
        internal static string A039 {
            get {
                return ResourceManager.GetString("A039", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Assinando firmware....
        /// </summary>
        internal static string A040 {
            get {
                return ResourceManager.GetString("A040", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Antigo firmware apagado..
        /// </summary>
        internal static string A041 {
            get {
                return ResourceManager.GetString("A041", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em assinar no servidor..
        /// </summary>
        internal static string A042 {
            get {
                return ResourceManager.GetString("A042", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Aguardando Reiniciar módulo biométrico.
        /// </summary>
        internal static string A043 {
            get {
                return ResourceManager.GetString("A043", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em receber firmware do servidor..
        /// </summary>
        internal static string A044 {
            get {
                return ResourceManager.GetString("A044", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em consultar as sementes..
        /// </summary>
        internal static string A045 {
            get {
                return ResourceManager.GetString("A045", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em descriptografar os dados do servidor..
        /// </summary>
        internal static string A046 {
            get {
                return ResourceManager.GetString("A046", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em enviar as paginas..
        /// </summary>
        internal static string A047 {
            get {
                return ResourceManager.GetString("A047", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Aguardando atualizar dados do DB.
        /// </summary>
        internal static string A048 {
            get {
                return ResourceManager.GetString("A048", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Versão do arquivo inválida..
        /// </summary>
        internal static string A049 {
            get {
                return ResourceManager.GetString("A049", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em consultar a url.
        /// </summary>
        internal static string A050 {
            get {
                return ResourceManager.GetString("A050", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em consultar a versão do arquivo..
        /// </summary>
        internal static string A051 {
            get {
                return ResourceManager.GetString("A051", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha em consultar as sementes aa.
        /// </summary>
        internal static string A052 {
            get {
                return ResourceManager.GetString("A052", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Falha ao confirmar atualização..
        /// </summary>
        internal static string A053 {
            get {
                return ResourceManager.GetString("A053", resourceCulture);
            }
        }
    }
}
