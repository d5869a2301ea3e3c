/*
 * STAND-IN for osk.exe, the Windows on-screen keyboard. InputStringKeyBoard (label dialog) and InputFileNameDialog
 * (its "Screen Keyboard" button) start "osk.exe" and later look for a process named "osk" to close it.
 * There is no on-screen keyboard here (type with the keyboard of the X display): this program only stands for the
 * running keyboard process. It holds none of its parent's standard streams and ends with its parent or when closed.
 */
#include <signal.h>
#include <sys/prctl.h>
#include <unistd.h>

int main(void)
{
	prctl(PR_SET_PDEATHSIG, SIGTERM);
	close(0);
	close(1);
	close(2);
	if (getppid() == 1)
	{
		return 0;
	}
	for (;;)
	{
		pause();
	}
}
