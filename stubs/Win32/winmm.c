/* Stand-in for winmm.dll (timeBeginPeriod, timeEndPeriod), built into libwinmm.so beside NorneZo.exe. */
/* Linux has no process-wide timer resolution to raise: waits are already as fine as the kernel
   allows, so both calls answer as Windows does on success. */
#define TIMERR_NOERROR 0

unsigned int timeBeginPeriod(unsigned int period)
{
	(void)period;
	return TIMERR_NOERROR;
}

unsigned int timeEndPeriod(unsigned int period)
{
	(void)period;
	return TIMERR_NOERROR;
}
