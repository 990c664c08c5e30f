/* Stand-in for the Win32 kernel32.dll functions NorneZo calls, built into libkernel32.so for Mono on Linux.
 *
 * Waitable timers (NativeResource, the script timers and the socket retry timer): CreateWaitableTimer,
 * SetWaitableTimer, CancelWaitableTimer and WaitForSingleObject on such a timer, with the Win32 rules:
 * a negative due time is relative, in 100 ns units; a positive one is an absolute UTC time in 100 ns
 * units since 1601; the period is in milliseconds, 0 for a one-shot timer; a wait on an auto-reset timer
 * consumes the signal, a manual-reset timer stays signaled until it is set again or cancelled. Time is
 * kept on the monotonic clock and checked when waited on, so no thread is needed. */
#include <stdint.h>
#include <stdlib.h>
#include <time.h>
#include <pthread.h>

#define WAIT_OBJECT_0 0u
#define WAIT_TIMEOUT 0x102u
#define WAIT_FAILED 0xFFFFFFFFu
#define INFINITE 0xFFFFFFFFu
#define TIMER_MAGIC 0x524D4954 /* handle kind tag, so other kinds of handle can be told apart */

typedef struct {
	int magic;
	int manual_reset;
	int armed;          /* set and not yet cancelled, or a one-shot not yet consumed */
	int64_t due_ns;     /* monotonic time of the next signal */
	int64_t period_ns;  /* 0: one-shot */
	int signaled;       /* manual reset: stays set once due */
	pthread_mutex_t lock;
} waitable_timer;

static int64_t now_ns(clockid_t clock)
{
	struct timespec ts;
	clock_gettime(clock, &ts);
	return (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec;
}

void *CreateWaitableTimer(void *attributes, int manual_reset, const char *name)
{
	waitable_timer *t = calloc(1, sizeof *t);
	if (!t)
		return NULL;
	t->magic = TIMER_MAGIC;
	t->manual_reset = manual_reset != 0;
	pthread_mutex_init(&t->lock, NULL);
	return t;
}

int SetWaitableTimer(void *handle, const int64_t *due_time, int period, void *routine, void *arg, int resume)
{
	waitable_timer *t = handle;
	int64_t now, wait;
	if (!t || t->magic != TIMER_MAGIC || !due_time || period < 0)
		return 0;
	now = now_ns(CLOCK_MONOTONIC);
	if (*due_time < 0)
		wait = -*due_time;
	else /* absolute: 100 ns units since 1601-01-01 UTC; a time already past signals at once */
		wait = *due_time - 116444736000000000LL - now_ns(CLOCK_REALTIME) / 100;
	if (wait > INT64_MAX / 200)
		wait = INT64_MAX / 200;
	pthread_mutex_lock(&t->lock);
	t->due_ns = wait > 0 ? now + wait * 100 : now;
	t->period_ns = (int64_t)period * 1000000;
	t->armed = 1;
	t->signaled = 0;
	pthread_mutex_unlock(&t->lock);
	return 1;
}

int CancelWaitableTimer(void *handle)
{
	waitable_timer *t = handle;
	if (!t || t->magic != TIMER_MAGIC)
		return 0;
	pthread_mutex_lock(&t->lock);
	t->armed = 0; /* a signal already given stays, as in Win32 */
	pthread_mutex_unlock(&t->lock);
	return 1;
}

/* Takes the signal if it is due; returns how long until it is due otherwise (-1: never). */
static int64_t try_take(waitable_timer *t, int *taken)
{
	int64_t now = now_ns(CLOCK_MONOTONIC), left = -1;
	pthread_mutex_lock(&t->lock);
	if (t->armed && now >= t->due_ns) {
		if (t->period_ns > 0) /* the next period after now; missed periods do not pile up */
			t->due_ns += ((now - t->due_ns) / t->period_ns + 1) * t->period_ns;
		else
			t->armed = 0;
		t->signaled = t->manual_reset;
		*taken = 1;
	} else if (t->signaled) {
		*taken = 1;
	} else {
		*taken = 0;
		if (t->armed)
			left = t->due_ns - now;
	}
	pthread_mutex_unlock(&t->lock);
	return left;
}

unsigned int WaitForSingleObject(void *handle, unsigned int milliseconds)
{
	waitable_timer *t = handle;
	int64_t end, left, step;
	int taken;
	if (!t || t->magic != TIMER_MAGIC)
		return WAIT_FAILED;
	end = now_ns(CLOCK_MONOTONIC) + (int64_t)milliseconds * 1000000;
	for (;;) {
		left = try_take(t, &taken);
		if (taken)
			return WAIT_OBJECT_0;
		if (milliseconds != INFINITE && now_ns(CLOCK_MONOTONIC) >= end)
			return WAIT_TIMEOUT;
		/* sleep until due or the timeout, at most 10 ms at a time so a Set or Cancel from another
		 * thread is seen */
		step = 10000000;
		if (left >= 0 && left < step)
			step = left;
		if (milliseconds != INFINITE && end - now_ns(CLOCK_MONOTONIC) < step)
			step = end - now_ns(CLOCK_MONOTONIC);
		if (step > 0) {
			struct timespec ts = { step / 1000000000, step % 1000000000 };
			nanosleep(&ts, NULL);
		}
	}
}

/* Named file mappings (MappedFileStream, NativeMethods2 in HardwareInfo.cs; LicenseState's trial record):
 * CreateFileMapping, OpenFileMapping, MapViewOfFile, UnmapViewOfFile, FlushViewOfFile and CloseHandle
 * on a mapping, with POSIX shared memory. A mapping backed by the paging file (file handle -1) and
 * named lives in shm_open("/<name>") and, as in Win32, is gone once the last handle is closed or the
 * process ends (a handle another process still holds keeps its mapping, but the name is freed); an
 * unnamed one is private to its handle. A view is mapped writable unless the mapping was created
 * read-only (PAGE_READONLY); a failure leaves a Win32 error code in errno, where Mono's
 * Marshal.GetLastWin32Error reads it. Also GetSystemInfo, RtlMoveMemory and FormatMessage (for the
 * error codes set here). Strings come as UTF-8 (CharSet.Auto under Mono). */
#include <errno.h>
#include <fcntl.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>
#include <sys/mman.h>
#include <sys/stat.h>

#define MAPPING_MAGIC 0x5050414D
#define PAGE_READONLY 0x02
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_GEN_FAILURE 31
#define ERROR_INVALID_PARAMETER 87

typedef struct mapping {
	int magic;
	int fd;
	int writable;
	char shm_name[256];     /* "" when unnamed */
	struct mapping *next;   /* open mappings of one name share its reference count */
} mapping;

typedef struct view {
	void *address;
	size_t length;
	struct view *next;
} view;

static pthread_mutex_t map_lock = PTHREAD_MUTEX_INITIALIZER;
static mapping *mappings;
static view *views;

static int win32_error(int e)
{
	switch (e) {
	case ENOENT: return ERROR_FILE_NOT_FOUND;
	case EACCES: case EPERM: return ERROR_ACCESS_DENIED;
	case EBADF: return ERROR_INVALID_HANDLE;
	case ENOMEM: return ERROR_NOT_ENOUGH_MEMORY;
	case EINVAL: case ENAMETOOLONG: return ERROR_INVALID_PARAMETER;
	default: return ERROR_GEN_FAILURE;
	}
}

static void shm_path(char *out, size_t size, const char *name)
{
	size_t i;
	snprintf(out, size, "/nornezo.%s", name);
	for (i = 1; out[i]; i++) /* '/' and '\\' (e.g. "Local\\x") are not allowed after the first */
		if (out[i] == '/' || out[i] == '\\')
			out[i] = '_';
}

static mapping *open_mapping(int fd, int writable, const char *path)
{
	mapping *m = calloc(1, sizeof *m);
	if (!m) {
		close(fd);
		errno = ERROR_NOT_ENOUGH_MEMORY;
		return NULL;
	}
	m->magic = MAPPING_MAGIC;
	m->fd = fd;
	m->writable = writable;
	if (path)
		snprintf(m->shm_name, sizeof m->shm_name, "%s", path);
	pthread_mutex_lock(&map_lock);
	m->next = mappings;
	mappings = m;
	pthread_mutex_unlock(&map_lock);
	errno = 0;
	return m;
}

void *CreateFileMapping(void *file, void *attributes, int protection, unsigned int size_high, unsigned int size_low, const char *name)
{
	int64_t size = ((int64_t)size_high << 32) | size_low;
	int writable = protection != PAGE_READONLY, fd;
	char path[256];
	struct stat st;
	if ((intptr_t)file != -1) {
		/* a disk file: a Mono SafeFileHandle is its descriptor */
		fd = dup((int)(intptr_t)file);
		if (fd < 0 || (size > 0 && fstat(fd, &st) == 0 && st.st_size < size && ftruncate(fd, size) != 0)) {
			int e = win32_error(errno);
			if (fd >= 0)
				close(fd);
			errno = e;
			return NULL;
		}
		return open_mapping(fd, writable, NULL);
	}
	if (size <= 0) {
		errno = ERROR_INVALID_PARAMETER;
		return NULL;
	}
	if (!name || !*name) {
		snprintf(path, sizeof path, "/nornezo.anon.%d.%p", (int)getpid(), (void *)&size);
		fd = shm_open(path, O_RDWR | O_CREAT | O_EXCL, 0600);
		if (fd >= 0)
			shm_unlink(path);
		path[0] = 0;
	} else {
		shm_path(path, sizeof path, name);
		fd = shm_open(path, O_RDWR | O_CREAT, 0600);
	}
	/* an existing mapping keeps its size, as in Win32; a new one is zero-filled to the size asked */
	if (fd < 0 || fstat(fd, &st) != 0 || (st.st_size < size && ftruncate(fd, size) != 0)) {
		int e = win32_error(errno);
		if (fd >= 0)
			close(fd);
		errno = e;
		return NULL;
	}
	return open_mapping(fd, writable, path[0] ? path : NULL);
}

void *OpenFileMapping(int access, int inherit, const char *name)
{
	char path[256];
	int fd;
	if (!name || !*name) {
		errno = ERROR_INVALID_PARAMETER;
		return NULL;
	}
	shm_path(path, sizeof path, name);
	fd = shm_open(path, O_RDWR, 0600);
	if (fd < 0) {
		errno = win32_error(errno);
		return NULL;
	}
	return open_mapping(fd, 1, path);
}

void *MapViewOfFile(void *handle, int access, unsigned int offset_high, unsigned int offset_low, size_t length)
{
	mapping *m = handle;
	off_t offset = (off_t)(((int64_t)offset_high << 32) | offset_low);
	struct stat st;
	void *address;
	view *v;
	if (!m || m->magic != MAPPING_MAGIC) {
		errno = ERROR_INVALID_HANDLE;
		return NULL;
	}
	if (length == 0) { /* 0: to the end of the mapping */
		if (fstat(m->fd, &st) != 0 || st.st_size <= offset) {
			errno = ERROR_INVALID_PARAMETER;
			return NULL;
		}
		length = (size_t)(st.st_size - offset);
	}
	address = mmap(NULL, length, m->writable ? PROT_READ | PROT_WRITE : PROT_READ, MAP_SHARED, m->fd, offset);
	v = address == MAP_FAILED ? NULL : malloc(sizeof *v);
	if (!v) {
		int e = address == MAP_FAILED ? win32_error(errno) : ERROR_NOT_ENOUGH_MEMORY;
		if (address != MAP_FAILED)
			munmap(address, length);
		errno = e;
		return NULL;
	}
	v->address = address;
	v->length = length;
	pthread_mutex_lock(&map_lock);
	v->next = views;
	views = v;
	pthread_mutex_unlock(&map_lock);
	errno = 0;
	return address;
}

static view *find_view(void *address, int remove)
{
	view **p, *v = NULL;
	pthread_mutex_lock(&map_lock);
	for (p = &views; *p; p = &(*p)->next)
		if ((char *)address >= (char *)(*p)->address && (char *)address < (char *)(*p)->address + (*p)->length) {
			v = *p;
			if (remove)
				*p = v->next;
			break;
		}
	pthread_mutex_unlock(&map_lock);
	return v;
}

int UnmapViewOfFile(void *address)
{
	view *v = find_view(address, 1);
	if (!v || v->address != address) {
		errno = ERROR_INVALID_PARAMETER;
		return 0;
	}
	munmap(v->address, v->length);
	free(v);
	return 1;
}

int FlushViewOfFile(void *address, size_t count)
{
	view *v = find_view(address, 0);
	long page = sysconf(_SC_PAGESIZE);
	char *start;
	if (!v) {
		errno = ERROR_INVALID_PARAMETER;
		return 0;
	}
	/* 0: to the end of the view */
	if (count == 0 || (char *)address + count > (char *)v->address + v->length)
		count = (size_t)((char *)v->address + v->length - (char *)address);
	start = (char *)((uintptr_t)address & ~(uintptr_t)(page - 1));
	if (msync(start, count + (size_t)((char *)address - start), MS_SYNC) != 0) {
		errno = win32_error(errno);
		return 0;
	}
	return 1;
}

int CloseHandle(void *handle)
{
	mapping **p, *m = handle, *other;
	int last = 1;
	if (m && m->magic == TIMER_MAGIC) {
		waitable_timer *t = handle;
		t->magic = 0;
		pthread_mutex_destroy(&t->lock);
		free(t);
		return 1;
	}
	if (!m || m->magic != MAPPING_MAGIC) {
		errno = ERROR_INVALID_HANDLE;
		return 0;
	}
	pthread_mutex_lock(&map_lock);
	for (p = &mappings; *p && *p != m; p = &(*p)->next)
		;
	if (*p)
		*p = m->next;
	for (other = mappings; other; other = other->next)
		if (m->shm_name[0] && strcmp(other->shm_name, m->shm_name) == 0)
			last = 0;
	pthread_mutex_unlock(&map_lock);
	/* the last handle of this process removes the name; a mapping another process still has open
	 * stays mapped there, only no longer found by name */
	if (m->shm_name[0] && last)
		shm_unlink(m->shm_name);
	close(m->fd);
	m->magic = 0;
	free(m);
	return 1;
}

/* Names of this process's mappings still open at exit are freed, as Win32 frees a mapping with its
 * last handle when the process ends. */
__attribute__((destructor)) static void free_open_mappings(void)
{
	mapping *m;
	pthread_mutex_lock(&map_lock);
	for (m = mappings; m; m = m->next)
		if (m->shm_name[0])
			shm_unlink(m->shm_name);
	pthread_mutex_unlock(&map_lock);
}

typedef struct {
	int oem_id;
	int page_size;
	void *minimum_application_address;
	void *maximum_application_address;
	uintptr_t active_processor_mask;
	int number_of_processors;
	int processor_type;
	int allocation_granularity;
	short processor_level;
	short processor_revision;
} system_info;

void GetSystemInfo(system_info *info)
{
	long page = sysconf(_SC_PAGESIZE), cpus = sysconf(_SC_NPROCESSORS_ONLN);
	memset(info, 0, sizeof *info);
	info->page_size = (int)page;
	info->minimum_application_address = (void *)(uintptr_t)0x10000;
	info->maximum_application_address = (void *)(uintptr_t)(sizeof(void *) == 8 ? 0x7FFFFFFEFFFFULL : 0x7FFEFFFFUL);
	info->number_of_processors = cpus > 0 ? (int)cpus : 1;
	info->active_processor_mask = info->number_of_processors >= (int)(8 * sizeof(uintptr_t)) ? ~(uintptr_t)0 : ((uintptr_t)1 << info->number_of_processors) - 1;
	info->processor_type = sizeof(void *) == 8 ? 8664 : 586;
	/* views start on this boundary; 64 KiB as in Win32, a multiple of every Linux page size used */
	info->allocation_granularity = page > 65536 ? (int)page : 65536;
}

void RtlMoveMemory(void *destination, const void *source, size_t length)
{
	memmove(destination, source, length);
}

/* Only FORMAT_MESSAGE_FROM_SYSTEM texts of the error codes these stand-ins set; 0 (failure) for any
 * other code, as Win32 does for a code it has no text for. */
int FormatMessage(int flags, const void *source, int message_id, int language_id, char *buffer, int size, void *arguments)
{
	const char *text;
	int n;
	switch (message_id) {
	case ERROR_FILE_NOT_FOUND: text = "The system cannot find the file specified."; break;
	case ERROR_ACCESS_DENIED: text = "Access is denied."; break;
	case ERROR_INVALID_HANDLE: text = "The handle is invalid."; break;
	case ERROR_NOT_ENOUGH_MEMORY: text = "Not enough memory resources are available to process this command."; break;
	case ERROR_GEN_FAILURE: text = "A device attached to the system is not functioning."; break;
	case ERROR_INVALID_PARAMETER: text = "The parameter is incorrect."; break;
	default: return 0;
	}
	n = (int)strlen(text);
	if (!buffer || size <= n)
		return 0;
	memcpy(buffer, text, (size_t)n + 1);
	return n;
}
