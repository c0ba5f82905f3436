namespace Tests
{
    /// <summary>
    /// Base dos testes que chamam o Google Drive, a UpDocs e o Banco do Brasil: sobe os substitutos (stubs/Substitutos)
    /// neste processo, em Url (o urlGoogleApis do App.config dos testes aponta para ele).
    /// </summary>
    public abstract class TestesSubstitutos
    {
        protected const string Url = "http://127.0.0.1:8132/";

        /// <summary>
        /// Runs once per process, before the first test object exists, so the listener is already
        /// up.
        /// </summary>
        static TestesSubstitutos()
        {
            global::Substitutos.Program.Iniciar(Url);
        }
    }
}
