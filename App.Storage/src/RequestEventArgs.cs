using System;

namespace App.Storage
{
    /// <summary>
    /// Anfrage event handler args
    /// </summary>
    internal class RequestEventArgs : EventArgs
    {
        private readonly ConfigEntry _request;  // Speichert den angefragten Eintrag
        private bool _handled;


        /// <summary>
        /// Eintrag wird zurück gegeben 
        /// </summary>
        public ConfigEntry Request
        {
            get { return _request; }
        }

        /// <summary>
        /// Starts false; a handler sets it to mark the request as dealt with, and the raiser reads
        /// it back afterwards.
        /// </summary>
        public bool Handled
        {
            get { return _handled; }
            set { _handled = value; }
        }


        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="e"></param>
        public RequestEventArgs(ConfigEntry e)
        {
            _request = e;
        }
    }
}
