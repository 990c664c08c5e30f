namespace App.Storage
{
	/// <summary>Проверяет подпись данных</summary>
	internal sealed class SignatureVerifier
	{
		public SignatureVerifier()
		{
		}

		/// <summary>Проверяет подпись</summary>
		/// <returns></returns>
		public bool VerifySignature(string key, byte[] data, byte[] signature)
		{
			Base64Codec codec = InstanceHolder037.Invoke();
			// The key text is Base64-decoded once, and the same bytes feed both the block parse
			// and the provider reference built below.
			byte[] keyBytes = InstanceHolder038.Invoke(codec, key);
			IDecodedBlock block = InstanceHolder039.Invoke(keyBytes);
			ProviderReference reference = InstanceHolder076.Invoke(InstanceHolder074.Invoke(InstanceHolder073.Invoke(block), keyBytes), InstanceHolder075.Invoke(block));
			Hasher hasher = InstanceHolder082.Invoke();
			InstanceHolder083.Invoke(hasher, false, reference);
			Mac mac = InstanceHolder084.Invoke();
			// The whole data array is fed to the mac from offset 0. A null data array throws here.
			InstanceHolder085.Invoke(mac, data, 0, data.Length);
			// The mac writes its output into this buffer from offset 0, so the buffer's
			// table-given length has to hold the full result.
			byte[] digest = new byte[ResourceTables.GetIntAt(65)];
			InstanceHolder086.Invoke(mac, digest, 0);
			// The value stored in the block is decoded again through the same codec and passed
			// with the digest and the signature. The method returns the hasher's answer unchanged.
			return InstanceHolder088.Invoke(hasher, digest, InstanceHolder080.Invoke(InstanceHolder038.Invoke(codec, InstanceHolder087.Invoke(block))), InstanceHolder080.Invoke(signature));
		}

		/// <summary>
		/// Both fallbacks return the same expression, so codes matched by no branch map to one
		/// default whichever range they fall in.
		/// </summary>
		internal static int MapStatusCode(int code)
		{
			if (code <= ~-(ResourceTables.GetIntAt(448) - ResourceTables.GetIntAt(449)))
			{
				if (code == ~-(ResourceTables.GetIntAt(450) - ResourceTables.GetIntAt(451)))
				{
					return ResourceTables.GetIntAt(466) - ResourceTables.GetIntAt(467) + ResourceTables.GetIntAt(468) - ResourceTables.GetIntAt(469);
				}
				if (code == (ResourceTables.GetIntAt(452) - ResourceTables.GetIntAt(453) + ResourceTables.GetIntAt(454) << ResourceTables.GetIntAt(14)) - ResourceTables.GetIntAt(455))
				{
					return ~-ResourceTables.GetIntAt(473) - ResourceTables.GetIntAt(474);
				}
				return ResourceTables.GetIntAt(475) - ResourceTables.GetIntAt(476);
			}
			if (code == (~(~ResourceTables.GetIntAt(456) ^ ResourceTables.GetIntAt(457)) << ResourceTables.GetIntAt(4)))
			{
				return (ResourceTables.GetIntAt(460) ^ ResourceTables.GetIntAt(461)) + ResourceTables.GetIntAt(462);
			}
			// Cases 0 and 1 match two consecutive codes that start at the computed offset.
			switch (code - ~(ResourceTables.GetIntAt(458) + ResourceTables.GetIntAt(459)))
			{
				case 0:
					return (ResourceTables.GetIntAt(470) ^ ResourceTables.GetIntAt(471)) - ResourceTables.GetIntAt(472);
				case 1:
					return ~(ResourceTables.GetIntAt(463) - ResourceTables.GetIntAt(464)) - ResourceTables.GetIntAt(465);
				default:
					return ResourceTables.GetIntAt(475) - ResourceTables.GetIntAt(476);
			}
		}
	}
}
