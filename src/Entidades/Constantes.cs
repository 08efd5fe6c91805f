using System;

namespace AtualizadorDeFirmware.Entidades
{
    /// <summary>
    /// These are const, so their values are compiled into the code that uses them; changing one
    /// requires rebuilding that code.
    /// </summary>
    public static class Constantes
    {
        #region novo
        public const byte LinhaInnerAcesso1 = 14;
        public const byte LinhaInnerAcesso2 = 18;
        #endregion


        // ADICAO DOS MODELOS DO NITGEN
        public const string InfoArq_Equipamento_TOP = "Inner Acesso 1.1.0_";
        public const string InfoArq_Equipamento_IN3 = "IN3";

        /// <summary>
        /// Modelo de biometria usado na hora de atualizar firmware
        /// </summary>
        public const byte ModeloBio = 1;        //usado na hora de atualizar firmware para saber qual tipo de outro estado a ser executado

        /// <summary>
        /// Quantidade de Usuários do FIM3030
        /// </summary>
        public const byte QuantidadeUsuarios = 3;

        //CONSTANTES UTILIZADAS PARA INDICAR QUE O RESULTADO DO COMANDO ECR_BIO FOI UM SUCESSO                
        public const byte SucessoComandoBio = 1;

        //CONSTANTES UTILIZADAS PARA INDICAR QUE O COMANDO ECR_BIO AINDA ESTÁ SENDO PROCESSADO
        public const byte BioProcessando = 0;

        //CONSTANTES UTILIZADAS PARA INDICAR QUE O RESULTADO DO COMANDO ECR_BIO FOI UM FALHA
        public const byte FalhaComandoBio = 2;

        //tipo de módulo biométrico das Inner's NITGEN
        public const byte TipoModuloBioNitgen = 0;

        //tipo de módulo biométrico das Inner's CAMA
        public const byte TipoModuloBioCama = 1;

        //IND PARA LIMITAR O N DE REQUISICOES PARA O CASO EM QUE O INNER TENHA SEU MODELO NO FIRMWARE DIFERENTE DO FIM3030
        public const int TentativasConModelo = 300;

        //IND PARA LIMITAR O N DE REQUISICOES PARA O CASO EM QUE O INNER MANDOU O N DE QUANTIDADE DE BIOs DIFERENTE DO QUE O FIM SUPORTA
        public const int TentativasQuantidadeBio = 30;

        //IND PARA LIMITAR O N DE REQUISICOES DE ENVIAR DOS PACOTES DO FIRMWARE PARA O CASO EM QUE O INNER NÂO RECEBA
        public const int TentativasEnviar = 1000;

        //IND PARA LIMITAR O N DE REQUISICOES DE RECEBER DOS PACOTES DO FIRMWARE PARA O CASO EM QUE O INNER NÂO RECEBA
        public const int TentativasReceberFw = 3;

        //IND PARA LIMITAR O N DE REQUISICOES PARA O CASO DE HAVER INSTABILIDADE NO INNER, COMANDOS GENÉRICOS.
        public const int TentativasReqGenerica = 300;

        /// <summary>
        /// Several models share the text "incompatível", so a description cannot be mapped back to
        /// a single model. Compare models, not these strings.
        /// </summary>
        public struct DescricaoModeloBio
        {
            public const string FIMDesconhecido = "desconhecida";
            public const string FIM10 = "incompatível";
            public const string FIM2 = "incompatível";
            public const string FIM4 = "incompatível";
            public const string FIM3030 = "incompatível";
            public const string FIM2030 = "incompatível";
            public const string FIM2040 = "incompatível";
            public const string FIM3040 = "incompatível";
            public const string FIM5060 = "5060";
            public const string FIM5260 = "5260";
            /// <summary>
            /// Unlike the others, this value adds " Light" to the model number.
            /// </summary>
            public const string FIM5360 = "5360 Light";
            public const string FIM4060 = "incompatível";
            public const string FIM6060 = "6060";
            public const string LCSM25 = "SM25";
        }

        /// <summary>
        /// Equivale a 0x06 da tabela ASCII que representa o ACK
        /// </summary>
        public const Byte ACK = 0x06;
    }
}
