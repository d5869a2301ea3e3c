/*
 * STAND-IN for the instrument's utility library "AeUtility.dll" (the host's log, P/Invoked by AppMngWrapper
 * as "..\AeUtility.dll"), which this project cannot have. It writes each log line to stderr.
 * Built with gcc into libAeUtility.so by ApplicationWaveForm.csproj, mapped by <dllmap> in ApplicationWaveForm.dll.config.
 */
#include <stdio.h>

void outputLog(int logLevel, const char *message, const char *location)
{
	fprintf(stderr, "[log %d] %s (%s)\n", logLevel, message ? message : "", location ? location : "");
}
