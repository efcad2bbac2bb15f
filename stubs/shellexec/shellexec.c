/* Stand-in for the Windows shell's part of Process.Start (ShellExecuteEx), as a Mono profiler module
 * (libmono-profiler-shellexec.so, loaded by MONO_ENV_OPTIONS=--profile=shellexec, see stubs/env.sh).
 * Mono 6.8's Process.ShellExecuteEx_internal splits the file name and the arguments like a POSIX shell, so
 * every unquoted '\' is dropped, and a document or a folder it does not open (it looks for xdg-open but
 * runs nothing), so the call throws. This module puts its own function in front of the runtime's: it reads
 * '\' as '/' in the file name, the arguments and the working folder of a copy of the ProcessStartInfo (as
 * MONO_IOMAP=all does for file access) and hands the copy to the runtime's function. When that fails and
 * the target is an existing document or folder, it runs the shell stand-in stubs/bin/ShellExecute (found on
 * PATH) with the target and the arguments, waits for it, and reports success as the Windows shell does for
 * a document: no process handle. A target that does not exist still fails with the runtime's error. */
#include <mono/metadata/profiler.h>
#include <mono/metadata/loader.h>
#include <mono/metadata/class.h>
#include <mono/metadata/object.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/image.h>
#include <mono/utils/mono-error.h>
#include <errno.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/wait.h>

extern char **environ;

/* The head of the managed struct Process.ProcInfo: the runtime sets the handle and the pid (on failure minus the error code). */
typedef struct {
	void *process_handle;
	int32_t pid;
} ProcInfo;

/* The runtime's function takes the start info as a handle (the address of a slot holding it) and a MonoError
 * after the managed arguments (its JIT wrapper passes them); it turns a set error into a pending exception itself. */
typedef uint8_t (*ShellExecuteFunc) (MonoObject **start_info, ProcInfo *info, MonoError *error);

/* Exported by Mono, not in its headers: a cooperative icall runs in the GC mode the runtime's own function expects. */
MONO_API void mono_add_internal_call_with_flags (const char *name, const void *method, mono_bool cooperative);

static ShellExecuteFunc runtime_shell_execute;

/* Sets the string field of the copy to its text with '\' read as '/' and returns that text (NULL for a null string). */
static char *
slash_field (MonoObject *copy, const char *name)
{
	MonoClassField *field = mono_class_get_field_from_name (mono_object_get_class (copy), name);
	MonoString *value;
	mono_field_get_value (copy, field, &value);
	if (!value)
		return NULL;
	char *text = mono_string_to_utf8 (value);
	for (char *c = text; *c; c++)
		if (*c == '\\')
			*c = '/';
	mono_field_set_value (copy, field, mono_string_new (mono_object_get_domain (copy), text));
	return text;
}

static uint8_t
shell_execute (MonoObject *start_info, ProcInfo *info)
{
	MonoError error;
	mono_error_init (&error);
	MonoObject *copy = mono_object_clone (start_info);
	char *file = slash_field (copy, "fileName");
	char *arguments = slash_field (copy, "arguments");
	char *directory = slash_field (copy, "directory");
	uint8_t done = runtime_shell_execute (&copy, info, &error);
	char target [4096];
	struct stat st;
	if (!done && file && *file) {
		/* A relative target is taken in the working folder, as the shell does. */
		if (*file != '/' && directory && *directory)
			snprintf (target, sizeof (target), "%s/%s", directory, file);
		else
			snprintf (target, sizeof (target), "%s", file);
		char *argv [] = { "ShellExecute", target, arguments, NULL };
		pid_t pid;
		int status = -1;
		if (stat (target, &st) == 0 && posix_spawnp (&pid, argv [0], NULL, NULL, argv, environ) == 0) {
			while (waitpid (pid, &status, 0) < 0 && errno == EINTR)
				;
			if (WIFEXITED (status) && WEXITSTATUS (status) == 0) {
				info->process_handle = (void *) -1;
				info->pid = 0;
				done = 1;
			}
		}
	}
	mono_free (file);
	mono_free (arguments);
	mono_free (directory);
	return done;
}

static void
assembly_loaded (MonoProfiler *prof, MonoAssembly *assembly)
{
	MonoImage *image = mono_assembly_get_image (assembly);
	if (runtime_shell_execute || strcmp (mono_image_get_name (image), "System") != 0)
		return;
	MonoClass *klass = mono_class_from_name (image, "System.Diagnostics", "Process");
	MonoMethod *method = klass ? mono_class_get_method_from_name (klass, "ShellExecuteEx_internal", 2) : NULL;
	runtime_shell_execute = method ? (ShellExecuteFunc) mono_lookup_internal_call (method) : NULL;
	if (runtime_shell_execute)
		mono_add_internal_call_with_flags ("System.Diagnostics.Process::ShellExecuteEx_internal", (const void *) shell_execute, 1);
}

MONO_API void
mono_profiler_init_shellexec (const char *desc)
{
	mono_profiler_set_assembly_loaded_callback (mono_profiler_create (NULL), assembly_loaded);
}
