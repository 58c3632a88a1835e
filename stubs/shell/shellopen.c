/* Stand-in for the Windows shell opening a document with the program registered for its type.
   Mono 6.8's Process.Start of a document (UseShellExecute) refuses any file that is not
   executable and never reaches its own fallback to xdg-open. Preloaded (LD_PRELOAD) into mono,
   this library lets a document (a regular file with no execute bit) pass that check and hands
   its exec to xdg-open, the desktop's opener, found in PATH. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <sys/stat.h>
#include <unistd.h>

static int is_document(const char *path)
{
	struct stat st;

	return stat(path, &st) == 0 && S_ISREG(st.st_mode) && (st.st_mode & 0111) == 0;
}

int access(const char *path, int mode)
{
	static int (*real_access)(const char *, int);

	if (!real_access)
		real_access = (int (*)(const char *, int))dlsym(RTLD_NEXT, "access");
	if ((mode & X_OK) && is_document(path))
		return real_access(path, mode & ~X_OK);
	return real_access(path, mode);
}

int execve(const char *path, char *const argv[], char *const envp[])
{
	static int (*real_execve)(const char *, char *const[], char *const[]);
	char *open[] = { "xdg-open", (char *)path, 0 };

	if (!real_execve)
		real_execve = (int (*)(const char *, char *const[], char *const[]))dlsym(RTLD_NEXT, "execve");
	if (is_document(path))
		return execvpe(open[0], open, envp);
	return real_execve(path, argv, envp);
}
