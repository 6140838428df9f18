using System;
using System.Runtime.InteropServices;

/// <summary>
/// Plays one of the device's system sounds, such as "Question.wav", through coredll's PlaySound.
/// </summary>
public class BLSound
{
    [DllImport("coredll.dll")]
    private static extern bool PlaySound(string szSound, IntPtr hMod, int flags);

    private const int SND_ASYNC = 0x0001;
    private const int SND_FILENAME = 0x00020000;

    private string fWaveName;

    public BLSound(string WaveName)
    {
        fWaveName = WaveName;
    }

    /// <summary>
    /// Plays the sound from the Windows folder without waiting for it to finish. Returns false
    /// when it could not be played.
    /// </summary>
    public bool Play()
    {
        return PlaySound(@"\Windows\" + fWaveName, IntPtr.Zero, SND_ASYNC | SND_FILENAME);
    }
}
