/* Stand-in for the Windows kernel's named mutexes across processes, as a Mono profiler module
 * (libmono-profiler-namedmutex.so, loaded by MONO_ENV_OPTIONS=--profile=namedmutex, see stubs/env.sh).
 * Mono 6 keeps a named System.Threading.Mutex inside its process; Windows keeps a name without "Global\"
 * for the whole login session, so a second start of a program finds the first one's mutex. This module
 * puts its own function in front of the runtime's Mutex.CreateMutex_icall: the runtime still makes the
 * mutex, and a named one also takes an flock on a file of its name in ${MONO_SHARED_DIR:-$HOME}/.wapi
 * (where Mono's own shared handles used to live). When another process holds that lock, the mutex counts
 * as not created here, as Windows reports it. The lock is kept until the process ends. */
#include <mono/metadata/profiler.h>
#include <mono/metadata/loader.h>
#include <mono/metadata/class.h>
#include <mono/metadata/appdomain.h>
#include <mono/utils/mono-error.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <unistd.h>

/* The runtime's function takes a MonoError after the managed arguments (its JIT wrapper passes one). */
typedef void *(*CreateMutexFunc) (uint8_t owned, const uint16_t *name, int32_t name_length, uint8_t *created, MonoError *error);

/* Exported by Mono, not in its headers: a cooperative icall runs in the GC mode the runtime's own function expects. */
MONO_API void mono_add_internal_call_with_flags (const char *name, const void *method, mono_bool cooperative);

static CreateMutexFunc runtime_create_mutex;
static uint64_t held_names [64];
static int held_count;

static void *
create_mutex (uint8_t owned, const uint16_t *name, int32_t name_length, uint8_t *created)
{
	MonoError error;
	mono_error_init (&error);
	void *handle = runtime_create_mutex (owned, name, name_length, created, &error);
	if (!mono_error_ok (&error))
		mono_error_cleanup (&error);
	if (!handle || !name || !*created)
		return handle;
	uint64_t hash = 14695981039346656037ULL;
	for (int32_t i = 0; i < name_length; i++)
		hash = (hash ^ name [i]) * 1099511628211ULL;
	for (int i = 0; i < held_count; i++)
		if (held_names [i] == hash)
			return handle;
	const char *dir = getenv ("MONO_SHARED_DIR") ? getenv ("MONO_SHARED_DIR") : getenv ("HOME");
	char path [4096];
	snprintf (path, sizeof (path), "%s/.wapi", dir ? dir : "/tmp");
	mkdir (path, 0700);
	snprintf (path, sizeof (path), "%s/.wapi/mutex-%016llx", dir ? dir : "/tmp", (unsigned long long) hash);
	int fd = open (path, O_RDWR | O_CREAT | O_CLOEXEC, 0600);
	if (fd < 0)
		return handle;
	if (flock (fd, LOCK_EX | LOCK_NB) != 0) {
		close (fd);
		*created = 0;
	} else if (held_count < 64) {
		held_names [held_count++] = hash;
	}
	return handle;
}

static void
runtime_initialized (MonoProfiler *prof)
{
	if (runtime_create_mutex)
		return;
	MonoClass *klass = mono_class_from_name (mono_get_corlib (), "System.Threading", "Mutex");
	MonoMethod *method = klass ? mono_class_get_method_from_name (klass, "CreateMutex_icall", 4) : NULL;
	runtime_create_mutex = method ? (CreateMutexFunc) mono_lookup_internal_call (method) : NULL;
	if (runtime_create_mutex)
		mono_add_internal_call_with_flags ("System.Threading.Mutex::CreateMutex_icall", (const void *) create_mutex, 1);
}

MONO_API void
mono_profiler_init_namedmutex (const char *desc)
{
	mono_profiler_set_runtime_initialized_callback (mono_profiler_create (NULL), runtime_initialized);
}
