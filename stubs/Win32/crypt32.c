/* Stand-in for the Win32 crypt32.dll functions PfxCertificateLoader calls, built into libcrypt32.so for
 * Mono on Linux.
 *
 * PFXIsPFXBlob checks the outer shape of a PKCS #12 (PFX) file: a DER SEQUENCE that fills the blob and
 * starts with the INTEGER version 3. There is no certificate store on this machine and no PKCS #12
 * decryption here, so PFXImportCertStore imports nothing: it returns NULL and sets the last error to
 * ERROR_NOT_SUPPORTED (the caller then throws a Win32Exception). The remaining functions work on such
 * an empty store: enumeration ends at once, no context has properties, closing and freeing succeed.
 * (The loader's PFX-file and store paths use the framework's X509Certificate2/X509Store instead.) */
#include <stdint.h>
#include <stddef.h>
#include <errno.h>

#define ERROR_NOT_SUPPORTED 50
#define ERROR_INVALID_PARAMETER 87
#define CRYPT_E_NOT_FOUND 0x80092004u

typedef struct {
	int32_t size;
	const uint8_t *data;
} data_blob;

/* Reads a DER length at p[*pos]; returns -1 when it is malformed or runs past end. */
static long der_length(const uint8_t *p, long end, long *pos)
{
	long len;
	int count, i;
	if (*pos >= end)
		return -1;
	len = p[(*pos)++];
	if (len < 0x80)
		return len;
	count = (int)(len & 0x7F);
	if (count == 0 || count > 4 || *pos + count > end)
		return -1;
	for (len = 0, i = 0; i < count; i++)
		len = (len << 8) | p[(*pos)++];
	return len;
}

int PFXIsPFXBlob(const data_blob *pfx)
{
	long pos = 0, end, len;
	if (pfx == NULL || pfx->data == NULL || pfx->size < 2)
		return 0;
	end = pfx->size;
	if (pfx->data[pos++] != 0x30)
		return 0;
	len = der_length(pfx->data, end, &pos);
	if (len < 0 || pos + len != end)
		return 0;
	if (pos + 3 > end || pfx->data[pos] != 0x02 || pfx->data[pos + 1] != 0x01)
		return 0;
	return pfx->data[pos + 2] == 3;
}

void *PFXImportCertStore(const data_blob *pfx, const void *password, uint32_t flags)
{
	(void)password;
	(void)flags;
	errno = PFXIsPFXBlob(pfx) ? ERROR_NOT_SUPPORTED : ERROR_INVALID_PARAMETER;
	return NULL;
}

void *CertEnumCertificatesInStore(void *store, void *previous)
{
	(void)store;
	(void)previous;
	errno = (int)CRYPT_E_NOT_FOUND;
	return NULL;
}

int CertGetCertificateContextProperty(void *context, uint32_t propId, void *data, uint32_t *size)
{
	(void)propId;
	(void)data;
	if (size != NULL)
		*size = 0;
	errno = context == NULL ? ERROR_INVALID_PARAMETER : (int)CRYPT_E_NOT_FOUND;
	return 0;
}

int CertFreeCertificateContext(void *context)
{
	(void)context;
	return 1;
}

int CertCloseStore(void *store, uint32_t flags)
{
	(void)flags;
	return store != NULL;
}
