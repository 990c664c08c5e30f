/*
 * Pairs a Credential, exposed as Handle, with a ByteSink, and hands the credential's domain bit
 * length to the SinkReference base constructor.
 */
namespace App.Storage {
	internal sealed class ResolvedReference : SinkReference {

		private readonly Credential handle;
		private readonly Algorithm token;
		
		public ResolvedReference(Credential credential, ByteSink sink) : base(sink, credential.Domain.BitLength) {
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
