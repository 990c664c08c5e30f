namespace App.Storage
{
	/// <summary>
	/// Подпись XML-документа, создаваемая открытым или закрытым ключом RSA.
	/// </summary>
	internal class XmlSignature : global::App.Storage.AsymmetricKey, global::App.Storage.IKeyImport, global::App.Storage.IKeyExport, global::App.Storage.ISerializableKey
	{
		private System.Security.Cryptography.RSA key;
		private System.Xml.XmlDocument document;
		private System.Xml.XmlElement signatureElement;
		private byte[] signatureValue;
		private bool isDetached;

		/// <summary>
		/// Открытый или закрытый ключ <see cref="T:System.Security.Cryptography.RSA" />.
		/// </summary>
		public System.Security.Cryptography.RSA Key {
			get => key;
			// Null is accepted here. Members that need the key then throw
			// InvalidOperationException or return false or null.
			set => key = value;
		}

		/// <summary>
		/// Логическое значение, указывающее, включается ли открытый ключ в создаваемую подпись.
		/// </summary>
		public bool IsDetached {
			get => isDetached;
			set => isDetached = value;
		}

		/// <summary>
		/// Значение подписи.
		/// </summary>
		public byte[] SignatureValue => signatureValue;

		/// <summary>
		/// Получает XML-код элемента подписи.
		/// </summary>
		/// 
		/// <returns>
		/// Строка, содержащая XML-код элемента подписи, или пустая строка, если подписи нет.
		/// </returns>
		internal string XmlString => (this.signatureElement != null) ? this.signatureElement.OuterXml : string.Empty;

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="T:App.Storage.XmlSignature" /> указанным 
		/// открытым или закрытым ключом <see cref="T:System.Security.Cryptography.RSA" />.
		/// </summary>
		/// <param name="key">
		/// Открытый или закрытый ключ <see cref="T:System.Security.Cryptography.RSA" />.
		/// </param>
		public XmlSignature(System.Security.Cryptography.RSA key)
		{
			if (key == null)
				throw new System.ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(5727), ResourceTables.GetIntAt(505)));
			this.key = key;
			// Starting with an empty array keeps SignatureValue non-null until a signature is
			// computed.
			this.signatureValue = new byte[0];
		}

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="T:App.Storage.XmlSignature" /> указанным ключом 
		/// и признаком <see cref="P:App.Storage.XmlSignature.IsDetached" />.
		/// </summary>
		/// <param name="key">
		/// Открытый или закрытый ключ <see cref="T:System.Security.Cryptography.RSA" />.
		/// </param>
		/// <param name="isDetached">
		/// Значение свойства <see cref="P:App.Storage.XmlSignature.IsDetached" />.
		/// </param>
		public XmlSignature(System.Security.Cryptography.RSA key, bool isDetached)
		{
			if (key == null)
				throw new System.ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(5727), ResourceTables.GetIntAt(505)));

			this.key = key;
			this.IsDetached = isDetached;
			this.signatureValue = new byte[0];
		}
		
		/// <summary>
		/// Внутренний конструктор.
		/// </summary>
		/// <param name="document">
		///  Подписанный XML-документ.
		/// </param>
		/// <param name="signatureElement">
		///  Элемент подписи.
		/// </param>
		/// <param name="key">
		/// Открытый или закрытый ключ <see cref="T:System.Security.Cryptography.RSA" />.
		/// </param>
		/// <param name="signatureValue">
		/// Значение подписи.
		/// </param>
		internal XmlSignature(System.Xml.XmlDocument document, System.Xml.XmlElement signatureElement, System.Security.Cryptography.RSA key, byte[] signatureValue)
		{
			// No arguments are checked here. key may be null when it comes from FromXml.
			this.document = document;
			this.signatureElement = signatureElement;
			this.key = key;
			this.signatureValue = signatureValue;
		}

		/// <summary>
		/// Получает идентификатор алгоритма подписи.
		/// </summary>
		/// <filterpriority>1</filterpriority>
		public string AlgorithmName => AlgorithmUri;

		/// <summary>
		/// Операция не поддерживается.
		/// </summary>
		/// <exception cref="T:System.NotSupportedException">
		/// Создается всегда.
		/// </exception>
		byte[] global::App.Storage.AsymmetricKey.Encrypt(byte[] data)
		{
			// This interface member always throws, because this class only signs.
			throw new System.NotSupportedException(StringResolver.Resolve(ConstantsHelper.GetString(25630), ResourceTables.GetIntAt(531)));
		}

		/// <returns>
		/// Возвращает <see langword="true" />, если проверка прошла успешно. 
		/// В противном случае возвращает <see langword="false" />.
		/// </returns>
		bool global::App.Storage.AsymmetricKey.Verify(byte[] data, byte[] signature)
		{
			// The arguments are not used. The result depends only on the loaded document and Key.
			return this.VerifySignature();
		}

		/// <summary>
		/// Сохраняет ключ <see cref="T:App.Storage.XmlSignature" /> в указанном файле.
		/// </summary>
		/// <param name="path">Имя файла, в котором сохраняется ключ.
		/// </param>
		/// <param name="includePrivateParameters">Указывает, сохранять ли закрытую часть ключа.
		/// </param>
		public void SaveToFile(string path, bool includePrivateParameters)
		{
			if (path == null)
				throw new System.ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(4811), ResourceTables.GetIntAt(443)));

			// An empty path is rejected here, before the StreamWriter can see it. The writer
			// creates the file or overwrites an existing one.
			if (path.Length == 0)
				throw new System.ArgumentException(StringResolver.Resolve(ConstantsHelper.GetString(5583), ResourceTables.GetIntAt(502)));

			System.IO.StreamWriter writer = new System.IO.StreamWriter(path);
			try {
				this.WriteKey(writer, includePrivateParameters);
			}

			finally {
				if (writer != null)
					writer.Dispose();
			}
		}

		/// <summary>
		/// Сохраняет ключ <see cref="T:App.Storage.XmlSignature" /> в указанный поток.
		/// </summary>
		/// <param name="stream"><see cref="T:System.IO.Stream" />, в который сохраняется ключ.
		/// </param>
		/// <param name="includePrivateParameters">Указывает, сохранять ли закрытую часть ключа.
		/// </param>
		public void SaveToStream(System.IO.Stream stream, bool includePrivateParameters)
		{
			if (stream == null)
				throw new System.ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(4830), ResourceTables.GetIntAt(444)));

			// Disposing the StreamWriter also closes the caller's stream.
			System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
			try {
				this.WriteKey(writer, includePrivateParameters);
			}

			finally {
				if (writer != null)
					writer.Dispose();
			}
		}

		/// <summary>
		/// Записывает открытый или закрытый ключ <see cref="T:System.Security.Cryptography.RSA" />.
		/// </summary>
		private void WriteKey(System.IO.TextWriter writer, bool includePrivateParameters)
		{
			System.Security.Cryptography.RSA rsa = this.Key;
			if (rsa == null)
				throw new System.InvalidOperationException(StringResolver.Resolve(ConstantsHelper.GetString(25732), ResourceTables.GetIntAt(532)));

			KeyTextWriter keyWriter = new KeyTextWriter(writer);
			// The private branch encodes a value derived from the RSA key. The public branch
			// writes only the public part.
			if (includePrivateParameters) {
				EndpointPair privateKey = InstanceHolder169.Invoke(rsa);
				keyWriter.Write(KeyEncoder.Encode(privateKey.Secondary));
			} else {
				RsaPublicKey publicKey = new RsaPublicKey(rsa);
				keyWriter.Write(KeyEncoder.Encode(publicKey));
			}
		}

		/// <summary>
		/// Получает логическое значение, указывающее, содержит ли ключ закрытую часть.
		/// </summary>
		/// 
		/// <returns>
		/// <see langword="false" />, если ключ не задан.
		/// </returns>
		public bool HasPrivateKey {
			// This returns false when Key is null, so HasPrivateKey and IsPublicOnly can both be
			// false at once.
			get {
				System.Security.Cryptography.RSA rsa = this.Key;
				if (rsa == null)
					return false;
				return new RsaKey(rsa).HasPrivateKey;
			}
		}

		/// <summary>
		/// Получает логическое значение, указывающее, содержит ли ключ только открытую часть.
		/// </summary>
		/// 
		/// <returns>
		/// <see langword="false" />, если ключ не задан.
		/// </returns>
		public bool IsPublicOnly {
			get {
				System.Security.Cryptography.RSA rsa = this.Key;
				if (rsa == null)
					return false;
				return !new RsaKey(rsa).HasPrivateKey;
			}
		}

		/// <summary>
		/// Получает или задает ключ объекта <see cref="T:App.Storage.XmlSignature" /> в закодированном виде. 
		/// </summary>
		/// 
		/// <returns>
		/// Закодированный ключ или <see langword="null" />, если ключ не задан.
		/// </returns>
		public byte[] EncodedKey {
			get {
				System.Security.Cryptography.RSA rsa = this.Key;
				if (rsa == null)
					return null;
				return new RsaKey(rsa).Blob;
			}
			set {
				// Setting a blob replaces Key with a new RSA instance built from it. The getter
				// returns the blob in the same form.
				if (value == null)
					throw new System.ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(5286), ResourceTables.GetIntAt(492)));
	
				RsaKey rsaKey = new RsaKey();
				rsaKey.Blob = value;
				this.key = rsaKey.ToRsa();
			}
		}

		/// <summary>
		/// Создает и инициализирует экземпляр класса <see cref="T:App.Storage.XmlSignature" />, 
		/// используя <strong>XML-код</strong> подписанного документа.
		/// </summary>
		/// <param name="xml">
		/// <strong>XML-код</strong> подписанного документа.
		/// </param>
		/// <returns>
		/// Объект <see cref="T:App.Storage.XmlSignature" />, инициализированный ключом 
		/// <see cref="T:System.Security.Cryptography.RSA" /> из подписи в <paramref name="xml" />.
		/// </returns>
		public static XmlSignature FromXml(string xml)
		{
			if (xml == null)
				throw new System.ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(25763), ResourceTables.GetIntAt(535)));

			System.Xml.XmlDocument document = new System.Xml.XmlDocument();
			// With no resolver, external resources referenced by the document are not fetched
			// during loading.
			document.XmlResolver = null;
			document.LoadXml(xml);
			System.Xml.XmlElement element = FindSignatureElement(document.DocumentElement);
			if (element == null)
				throw new System.ArgumentException(StringResolver.Resolve(ConstantsHelper.GetString(25781), ResourceTables.GetIntAt(536)));

			// Unlike LoadXml, this throws when the document has no signature. The key may still be
			// null if the signature carries no RSAKeyValue.
			System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml();
			signedXml.LoadXml(element);
			System.Security.Cryptography.RSA rsa = GetSigningKey(signedXml);
			return new XmlSignature(document, element, rsa, signedXml.SignatureValue);
		}

		/// <summary>
		/// Создает и инициализирует класс <see cref="T:App.Storage.XmlSignature" /> закрытым ключом 
		/// <see cref="T:System.Security.Cryptography.RSA" /> из файла.
		/// </summary>
		/// <param name="path">
		/// Имя файла, содержащего закрытый ключ <see cref="T:System.Security.Cryptography.RSA" /> для подписи.
		/// </param>
		/// <param name="password"><see cref="T:System.Security.SecureString" />, представляющая пароль.
		/// </param>
		/// <returns>
		/// Объект <see cref="T:App.Storage.XmlSignature" />, инициализированный загруженным ключом.
		/// </returns>
		public static XmlSignature FromFile(string path, System.Security.SecureString password = null)
		{
			if (path == null)
				throw new System.ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(5713), ResourceTables.GetIntAt(506)));

			PfxCertificateLoader loader = new PfxCertificateLoader();
			try {
				// Loading from a file passes no store name. The password may be null.
				return new XmlSignature(loader.AcquireRsaProvider(null, path, password));
			}

			finally {
				if (loader != null)
					loader.Dispose();
			}
		}

		/// <summary>
		/// Создает и инициализирует класс <see cref="T:App.Storage.XmlSignature" /> открытым ключом 
		/// <see cref="T:System.Security.Cryptography.RSA" /> из хранилища.
		/// </summary>
		/// <param name="name">Имя, под которым ключ находится в хранилище.
		/// </param>
		/// <returns>Объект <see cref="T:App.Storage.XmlSignature" />, инициализированный загруженным ключом.
		/// </returns>
		public static XmlSignature FromStore(string name)
		{
			if (name == null)
				throw new System.ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(5759), ResourceTables.GetIntAt(507)));

			PfxCertificateLoader loader = new PfxCertificateLoader();
			try {
				// Loading from a store passes no file path and no password.
				return new XmlSignature(loader.AcquireRsaProvider(name, null, null));
			}

			finally {
				if (loader != null)
					loader.Dispose();
			}
		}

		/// <summary>
		/// Получает ключ подписи в виде <see cref="T:App.Storage.RsaKey" />.
		/// </summary>
		public RsaKey GetKey() => new RsaKey(this.GetRequiredKey());

		/// <summary>
		/// Загружает <strong>XML-код</strong> документа и ключ из его подписи.
		/// </summary>
		/// <param name="xml">
		/// <strong>XML-код</strong> документа.
		/// </param>
		public void LoadXml(string xml)
		{
			if (xml == null)
				throw new System.ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(25763), ResourceTables.GetIntAt(535)));

			System.Xml.XmlDocument loaded = new System.Xml.XmlDocument();
			loaded.XmlResolver = null;
			loaded.LoadXml(xml);
			// The document is replaced before the search, so it stays loaded even when no
			// signature is found and the key is left unchanged.
			this.document = loaded;
			System.Xml.XmlElement element = FindSignatureElement(loaded.DocumentElement);
			if (element == null)
				return;

			System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml();
			signedXml.LoadXml(element);
			// The key is overwritten even when the signature has no RSAKeyValue. In that case it
			// becomes null, and VerifySignature then throws instead of using the key given to the
			// constructor.
			this.key = GetSigningKey(signedXml);
		}

		/// <summary>
		/// Подписывает загруженный документ и сохраняет созданный элемент подписи.
		/// </summary>
		public void CreateSignatureElement() => this.signatureElement = this.ReplaceSignature(this.GetDocumentElement(), string.Empty);

		/// <summary>
		/// Проверяет XML-документ в соответствии с рекомендацией W3C для подписи XML-документов.
		/// </summary>
		/// 
		/// <returns>
		/// <see langword="true" />, если подпись действительна, в противном случае — <see langword="false" />.
		/// </returns>
		public bool VerifySignature()
		{
			// The key is checked before the document. A missing key therefore throws even when no
			// document is loaded, while a missing signature returns false rather than throwing.
			System.Security.Cryptography.RSA rsa = this.GetRequiredKey();
			System.Xml.XmlElement root = this.GetDocumentElement();
			System.Xml.XmlElement signature = FindSignatureElement(root);
			if (signature == null)
				return false;

			// SignedXml needs the root element so that the empty reference URI can be resolved
			// against the loaded document.
			System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml(root);
			signedXml.LoadXml(signature);
			return signedXml.CheckSignature(rsa);
		}

		/// <summary>
		/// Сохраняет корневой элемент документа в указанном XmlWriter.
		/// </summary>
		/// <param name="writer">
		/// Запись, выводящая XML-код документа.
		/// </param>
		/// <exception cref="T:System.ArgumentNullException">
		/// <paramref name="writer" /> — это <see langword="null" />.
		/// </exception>
		public void WriteXml(System.Xml.XmlWriter writer)
		{
			if (writer == null)
				throw new System.ArgumentNullException(StringResolver.Resolve(ConstantsHelper.GetString(25865), ResourceTables.GetIntAt(537)));

			this.GetDocumentElement().WriteTo(writer);
		}

		/// <summary>
		/// Получает открытый или закрытый ключ, используемый алгоритмом асимметричного шифрования RSA.
		/// </summary>
		/// 
		/// <returns>
		/// Открытый или закрытый ключ <see cref="T:System.Security.Cryptography.RSA" />.
		/// </returns>
		/// <exception cref="T:System.InvalidOperationException">
		/// Ключ не задан.
		/// </exception>
		private System.Security.Cryptography.RSA GetRequiredKey()
		{
			System.Security.Cryptography.RSA rsa = this.Key;
			if (rsa == null)
				throw new System.InvalidOperationException(StringResolver.Resolve(ConstantsHelper.GetString(25882), ResourceTables.GetIntAt(538)));

			return rsa;
		}

		/// <returns>
		/// <see cref="T:System.Xml.XmlElement" />, представляющий корневой элемент загруженного документа.
		/// </returns>
		private System.Xml.XmlElement GetDocumentElement()
		{
			if (this.document == null)
				throw new System.InvalidOperationException(StringResolver.Resolve(ConstantsHelper.GetString(25923), ResourceTables.GetIntAt(539)));

			return this.document.DocumentElement;
		}

		/// <summary>
		/// Удаляет имеющуюся подпись элемента и подписывает его заново.
		/// </summary>
		/// <param name="element">Подписываемый элемент.
		/// </param>
		/// <param name="xPath">Выражение XPath, ограничивающее подписываемые данные, или пустая строка.
		/// </param>
		/// <returns><see cref="T:System.Xml.XmlElement" />, представляющий новую подпись.
		/// </returns>
		private System.Xml.XmlElement ReplaceSignature(System.Xml.XmlElement element, string xPath)
		{
			// RemoveChild accepts only a direct child of element and throws for any other node.
			System.Xml.XmlElement existing = FindSignatureElement(element);
			// Removing the old signature first keeps at most one result of FindSignatureElement
			// per signing.
			if (existing != null)
				element.RemoveChild(existing);

			return this.AppendSignature(element, xPath);
		}

		/// <param name="element">Подписываемый элемент, в который добавляется подпись.
		/// </param>
		/// <param name="xPath">Выражение XPath, ограничивающее подписываемые данные, или пустая строка.
		/// </param>
		/// <returns>Объект XmlElement, представляющий структуру подписи XML-документа.
		/// </returns>
		private System.Xml.XmlElement AppendSignature(System.Xml.XmlElement element, string xPath)
		{
			System.Security.Cryptography.RSA rsa = this.GetRequiredKey();
			System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml(element);
			signedXml.SigningKey = rsa;
			System.Security.Cryptography.Xml.SignedInfo signedInfo = signedXml.SignedInfo;
			// The canonicalization method is set explicitly instead of relying on the SignedXml
			// default.
			signedInfo.CanonicalizationMethod = StringResolver.Resolve(ConstantsHelper.GetString(26010), ResourceTables.GetIntAt(540));
			System.Security.Cryptography.Xml.Reference reference = new System.Security.Cryptography.Xml.Reference();
			// An empty URI refers to the whole document that contains the signature, so it only
			// resolves when SignedXml is built on that document's element.
			reference.Uri = "";
			if (xPath != null && xPath.Length > 0) {
				System.Security.Cryptography.Xml.XmlDsigXPathTransform transform = CreateXPathTransform(xPath);
				reference.AddTransform(transform);
			}
			// The enveloped-signature transform leaves the Signature element out of the digest.
			// That is why the element can be appended to the signed element after ComputeSignature
			// without invalidating it. Any XPath transform is added before it, so it filters the
			// data first.
			reference.AddTransform(new System.Security.Cryptography.Xml.XmlDsigEnvelopedSignatureTransform(false));
			signedXml.AddReference(reference);
			// Only when IsDetached is true is the public key written into KeyInfo as an
			// RSAKeyValue. Without it, FromXml and LoadXml find no key in the signature.
			if (this.IsDetached) {
				System.Security.Cryptography.Xml.KeyInfo keyInfo = new System.Security.Cryptography.Xml.KeyInfo();
				keyInfo.AddClause(new System.Security.Cryptography.Xml.RSAKeyValue(rsa));
				signedXml.KeyInfo = keyInfo;
			}

			signedXml.ComputeSignature();
			System.Xml.XmlElement signature = signedXml.GetXml();
			// SignatureValue holds the value of the most recent signing.
			this.signatureValue = signedXml.SignatureValue;
			// GetXml returns a node owned by another document, so it must be imported before
			// AppendChild, which otherwise throws.
			element.AppendChild(element.OwnerDocument.ImportNode(signature, true));
			return signature;
		}

		/// <summary>
		/// Находит элемент подписи в указанном элементе.
		/// </summary>
		/// 
		/// <returns>
		/// Элемент подписи или <see langword="null" />, если подписи нет.
		/// </returns>
		private static System.Xml.XmlElement FindSignatureElement(System.Xml.XmlElement element)
		{
			System.Xml.XmlNamespaceManager namespaces = new System.Xml.XmlNamespaceManager(element.OwnerDocument.NameTable);

			// The prefix is registered in this document's name table so that the XPath below can
			// match the namespaced signature element.
			namespaces.AddNamespace(StringResolver.Resolve(ConstantsHelper.GetString(26155), ResourceTables.GetIntAt(541)), StringResolver.Resolve(ConstantsHelper.GetString(26174), ResourceTables.GetIntAt(542)));

			return (System.Xml.XmlElement)element.SelectSingleNode(StringResolver.Resolve(ConstantsHelper.GetString(26263), ResourceTables.GetIntAt(543)), namespaces);
		}

		/// <summary>
		/// Создает преобразование XPath, ограничивающее данные, включаемые в вычисление хэша.
		/// </summary>
		/// <param name="xPath">Выражение XPath, отбирающее данные, которые будут включены 
		/// в процесс вычисления хэша.
		/// </param>
		/// 
		/// <returns>
		/// <see cref="T:System.Security.Cryptography.Xml.XmlDsigXPathTransform" /> с указанным выражением.
		/// </returns>
		private static System.Security.Cryptography.Xml.XmlDsigXPathTransform CreateXPathTransform(string xPath)
		{
			// The XPath text is wrapped in an element of a throwaway document so that the
			// transform can load it as inner XML.
			System.Xml.XmlElement xPathElement = new System.Xml.XmlDocument().CreateElement(StringResolver.Resolve(ConstantsHelper.GetString(26312), ResourceTables.GetIntAt(544)));
			xPathElement.InnerText = xPath;

			System.Security.Cryptography.Xml.XmlDsigXPathTransform transform = new System.Security.Cryptography.Xml.XmlDsigXPathTransform();
			transform.LoadInnerXml(xPathElement.SelectNodes(StringResolver.Resolve(ConstantsHelper.GetString(26328), ResourceTables.GetIntAt(545))));
			return transform;
		}

		/// <returns>
		/// <see cref="T:System.Security.Cryptography.RSA" />, представляющий открытый ключ, используемый для проверки 
		/// цифровой подписи, или <see langword="null" />, если ключа в подписи нет.
		/// </returns>
		/// <param name="signedXml">Объект SignedXML, содержащий <see cref="T:System.Security.Cryptography.RSA" />, 
		/// реализованный для проверки цифровой подписи.
		/// </param>
		private static System.Security.Cryptography.RSA GetSigningKey(System.Security.Cryptography.Xml.SignedXml signedXml)
		{
			System.Security.Cryptography.RSA rsa = null;
			if (signedXml.KeyInfo != null) {
				System.Collections.IEnumerator clauses = signedXml.KeyInfo.GetEnumerator();
				try {
					// The first RSAKeyValue clause wins and other clause types are skipped. The
					// result is null when KeyInfo is missing or holds no such clause.
					while (clauses.MoveNext()) {
						object clause = clauses.Current;
						if (clause is System.Security.Cryptography.Xml.RSAKeyValue) {
							rsa = ((System.Security.Cryptography.Xml.RSAKeyValue)clause).Key;
							break;
						}
					}
				} finally {
					// The enumerator is disposed only if it implements IDisposable.
					System.IDisposable disposable = clauses as System.IDisposable;
					if (disposable != null)
						disposable.Dispose();
				}
			}
			return rsa;
		}

		/// <summary>
		/// This value is resolved from the same constants as the namespace URI registered in
		/// FindSignatureElement, so AlgorithmName returns that URI.
		/// </summary>
		internal static readonly string AlgorithmUri = StringResolver.Resolve(ConstantsHelper.GetString(26174), ResourceTables.GetIntAt(542));
	}
}
