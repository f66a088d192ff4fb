/*
 * Task states, with Unknown as zero, the value that default(State) gives.
 */
namespace Galdalin.CommonLibrary.Task_Scheduler;

public enum State
{
	Unknown,
	Disabled,
	Queued,
	Ready,
	Running
}
