/*
 * Plays media through libvlc. The constructor creates one libvlc instance and one media player
 * from it. OpenMedia swaps in new media and starts it, and the other methods pass seek, volume,
 * rate, pause and stop calls straight to that player. libvlc counts time in milliseconds, while
 * these methods take and return seconds. SetVolume keeps the last level so that SetMute can bring
 * it back.
 */
namespace MediaPlayback
{
  using System;
  using System.Threading;
  using VlcNative;

  // The player over libvlc: one libvlc instance, one media player and the media it plays.
  public class MediaPlayer
  {
    private IntPtr instance;
    private IntPtr player;
    private IntPtr media;
    private int volume;

    public MediaPlayer(string pluginPath)
    {
      // The variable is set before CreateInstance so that libvlc looks for its modules in
      // pluginPath when the instance starts.
      Environment.SetEnvironmentVariable("VLC_PLUGIN_PATH", pluginPath);
      this.instance = LibVlcNative.CreateInstance(new string[0]);
      this.player = LibVlcNative.LibvlcMediaPlayerNew(this.instance);
    }

    public void SetWindowHandle(int handle)
    {
      if (Environment.OSVersion.Platform == PlatformID.Unix)
      {
        LibVlcNative.LibvlcMediaPlayerSetXwindow(this.player, (uint)handle);
      }
      else
      {
        LibVlcNative.LibvlcMediaPlayerSetHwnd(this.player, handle);
      }
    }

    // Plays the url (or file path); true once libvlc knows the media's duration.
    public bool OpenMedia(string url)
    {
      if (this.media != IntPtr.Zero)
      {
        LibVlcNative.LibvlcMediaRelease(this.media);
      }
      this.media = url.Contains("://") ? LibVlcNative.NewMediaFromLocation(this.instance, url) : LibVlcNative.NewMediaFromPath(this.instance, url);
      if (this.media == IntPtr.Zero)
      {
        return false;
      }
      LibVlcNative.LibvlcMediaPlayerSetMedia(this.player, this.media);
      LibVlcNative.LibvlcMediaPlayerPlay(this.player);
      // Polls up to 50 times, 100 ms apart, which gives libvlc about five seconds to report a
      // duration. Media that never reports one gives false, though Play has already been called.
      for (int i = 0; i < 50 && this.GetDuration() <= 0; i++)
      {
        Thread.Sleep(100);
      }
      return this.GetDuration() > 0;
    }

    public double GetDuration()
    {
      return this.media == IntPtr.Zero ? 0 : LibVlcNative.LibvlcMediaGetDuration(this.media) / 1000.0;
    }

    public double GetTime()
    {
      return this.media == IntPtr.Zero ? 0 : LibVlcNative.LibvlcMediaPlayerGetTime(this.player) / 1000.0;
    }

    public void SetTime(double seconds)
    {
      LibVlcNative.LibvlcMediaPlayerSetTime(this.player, (long)(seconds * 1000));
    }

    public void SetVolume(int volume)
    {
      this.volume = volume;
      LibVlcNative.LibvlcAudioSetVolume(this.player, volume);
    }

    public void SetRate(float rate)
    {
      LibVlcNative.LibvlcMediaPlayerSetRate(this.player, rate);
    }

    public void SetMute(bool mute)
    {
      // Unmuting restores the level from the last SetVolume call, or 0 if SetVolume was never
      // called, because muting leaves this.volume untouched.
      LibVlcNative.LibvlcAudioSetVolume(this.player, mute ? 0 : this.volume);
    }

    public void Pause()
    {
      LibVlcNative.LibvlcMediaPlayerPause(this.player);
    }

    // Sets playback going again from the player's time.
    public void Play()
    {
      LibVlcNative.LibvlcMediaPlayerPlay(this.player);
    }

    public void Stop()
    {
      LibVlcNative.LibvlcMediaPlayerStop(this.player);
    }
  }
}
