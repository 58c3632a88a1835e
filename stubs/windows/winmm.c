/*
 * Stand-in for winmm.dll, for the call TrayProgrammer makes: PlaySound of a .wav file, played by
 * aplay (ALSA utilities). SND_ASYNC returns once the player has started; otherwise PlaySound
 * waits for it. Returns FALSE when the file is missing or no player starts.
 */
#include <spawn.h>
#include <stddef.h>
#include <sys/wait.h>
#include <unistd.h>

#define SND_ASYNC 0x0001

extern char **environ;

int PlaySound(const char *pszSound, void *hmod, int fdwSound)
{
	pid_t pid;
	int status;
	char *argv[] = { "aplay", "-q", (char *)pszSound, NULL };

	if (!pszSound || access(pszSound, R_OK) != 0)
		return 0;
	if (posix_spawnp(&pid, "aplay", NULL, NULL, argv, environ) != 0)
		return 0;
	if (fdwSound & SND_ASYNC)
		return 1;
	return waitpid(pid, &status, 0) == pid && WIFEXITED(status) && WEXITSTATUS(status) == 0;
}
