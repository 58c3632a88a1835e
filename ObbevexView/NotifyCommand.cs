/*
 * Names four notification kinds with fixed values zero through three.
 */
namespace iObbevex_Programmer
{
	internal enum NotifyCommand
	{
		Connected = 0,
		SentData = 1,
		ReceivedData = 2,
		Error = 3
	}
}
