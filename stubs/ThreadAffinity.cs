// Stand-in for the Xbox 360's Thread.SetProcessorAffinity, which pins a thread to one hardware
// thread of the console; a PC leaves the scheduling to the operating system, so it does nothing.
// Global namespace: callers name it with and without `using System.Threading`.
public static class ThreadAffinity
{
    public static void SetProcessorAffinity(this System.Threading.Thread thread, params int[] hardwareThreads) { }
}
