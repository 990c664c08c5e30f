namespace App.Storage {
	internal sealed class ResolvedReference : SinkReference {

		private readonly Credential handle;
		private readonly Algorithm token;
		
		/// <summary>
		/// The base receives the credential encoded and wrapped, while Handle keeps the credential
		/// object as passed.
		/// </summary>
		public ResolvedReference(Credential credential, ByteSink sink) : base(sink, InstanceHolder202.Wrap(CredentialEncoder.Encode(credential))) {
			this.handle = credential;
		}

		public Credential Handle {
			get { return this.handle; }
		}

		public Algorithm Token {
			get { return this.token; }
		}		
	}
}
