namespace SignalProcessing
{
    /// <summary>
    /// Sends the signals of a signal project to the device.
    /// </summary>
    internal class SignalProcessor
    {
    }
}
