/*
 * Drives MainForm end to end under xUnit. Each test builds and shows the form and waits for its
 * startup layout. It then acts by clicking buttons, calling protected On* handlers through
 * reflection or reading private fields, and checks widths, labels, slider values and the libvlc
 * player's own time. Between steps the helpers pump messages until a condition holds or a timeout
 * passes, so searches and playback can progress. Message boxes are found, read and closed by a
 * form timer, and tests run one at a time because the assembly turns parallel running off.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MediaPlayback;
using Vlc;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace player233.Tests
{
  // Each test builds MainForm as Program does and pumps it on its own thread; the form's
  // worker threads Invoke back onto it. The form is never closed: closing exits the process.
  public class MainFormTests
  {
    /// <summary>
    /// Reaches both public and non-public instance members, so Field and Raise can get at the
    /// form's private controls and protected handlers.
    /// </summary>
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    private const string SampleLink = "http://smart.lorlatia.net/raltaTor/live/index.html?classid=1001";

    /// <summary>
    /// Dispatches pending messages every 20 ms until until() is true or the time runs out. A
    /// timeout returns silently, so callers assert afterwards.
    /// </summary>
    private static void Pump(Func<bool> until, int milliseconds)
    {
      Stopwatch watch = Stopwatch.StartNew();
      while (!until() && watch.ElapsedMilliseconds < milliseconds)
      {
        Application.DoEvents();
        Thread.Sleep(20);
      }
    }

    /// <summary>
    /// The lookup runs on the runtime type, so a wrong name gives null from GetField and the call
    /// then throws.
    /// </summary>
    private static T Field<T>(object target, string name)
    {
      return (T)target.GetType().GetField(name, Any).GetValue(target);
    }

    /// <summary>
    /// GetMethod must match the parameter type exactly against args' runtime type. The loop climbs
    /// base types until a type matches; a name that matches nowhere throws once BaseType runs out.
    /// </summary>
    private static void Raise(object control, string method, EventArgs args)
    {
      Type type = control.GetType();
      while (type.GetMethod(method, Any, null, new[] { args.GetType() }, null) == null)
      {
        type = type.BaseType;
      }
      type.GetMethod(method, Any, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
    }

    /// <summary>
    /// Sends a left press and then a release at x, one pixel down, by calling the control's
    /// protected handlers directly rather than through window messages.
    /// </summary>
    private static void ClickAt(Control slider, int x)
    {
      Raise(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, 1, 0));
      Raise(slider, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, 1, 0));
    }

    // Runs action and returns the text of the message box it opens, which is closed; null if done holds first.
    private static string MessageOf(Action action, Func<bool> done = null)
    {
      string text = null;
      // A Windows Forms timer ticks on this thread, so it fires both inside Pump's DoEvents and
      // inside a modal box's own message loop.
      System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
      timer.Tick += delegate
      {
        // The box is found among the application's open forms by the type name MessageBoxForm, and
        // its text is read from that form's msgbox_text field.
        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.GetType().Name == "MessageBoxForm");
        if (box != null)
        {
          text = Field<string>(box, "msgbox_text");
          timer.Stop();
          box.Close();
        }
      };
      // The timer starts before action because a box shown synchronously blocks action(). Its
      // modal loop still dispatches the ticks, which close the box and let action return.
      timer.Start();
      action();
      // Waits up to 20 s. When done is given, the wait also ends once done holds, so a test that
      // expects no box can stop early and get null.
      Pump(() => text != null || (done != null && done()), 20000);
      timer.Stop();
      return text;
    }

    private static void WithForm(Action<MainForm> job)
    {
      MainForm form = new MainForm();
      form.Show();
      // Waits up to 5 s for the form's startup to bring its width to 410, the list-only width the
      // first test checks.
      Pump(() => form.Width == 410, 5000);
      try
      {
        job(form);
      }
      finally
      {
        // Stops the private player so libvlc does not keep playing into the next test.
        Field<MediaPlayer>(form, "player").Stop();
        form.Hide();
        form.Dispose();
      }
    }

    private static void AddLesson(MainForm form, string title, string url)
    {
      // The four columns get a title, class id 1001, the video url and "1". The url may be a local
      // path, because MediaPlayer.OpenMedia opens text without "://" as a file.
      int row = form.dgv1.Rows.Add();
      form.dgv1.Rows[row].Cells[0].Value = title;
      form.dgv1.Rows[row].Cells[1].Value = "1001";
      form.dgv1.Rows[row].Cells[2].Value = url;
      form.dgv1.Rows[row].Cells[3].Value = "1";
    }

    private static void DoubleClick(MainForm form, int row)
    {
      // The current cell is set to the row before the grid's protected double-click handler is
      // called with column 0 and that row, so both ways of finding the row point to it.
      form.dgv1.CurrentCell = form.dgv1.Rows[row].Cells[0];
      Raise(form.dgv1, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, row));
    }

    // Pastes the link and presses 搜索.
    private static void Search(MainForm form, string link)
    {
      Field<Control>(form, "UrlTextBox").Text = link;
      Field<Button>(form, "SearchButton").PerformClick();
    }

    // Plays the sample lesson from the list and waits until its time label moves.
    private static void PlaySample(MainForm form)
    {
      // sample.flv is expected beside the test assembly, and its path has no "://", so it is
      // opened as a file.
      AddLesson(form, "王老师-第一课", Path.Combine(Path.GetDirectoryName(typeof(MainFormTests).Assembly.Location), "sample.flv"));
      DoubleClick(form, form.dgv1.Rows.Count - 1);
      // Waits up to 10 s for the progress slider to reach 10. With the 10 s sample and a Maximum
      // of 100, that is about one second in, which matches "00:00:01/00:00:10".
      Pump(() => form.ProtrackBar.Value >= 10, 10000);
    }

    private static double Time(MainForm form)
    {
      // Reads libvlc's play position in seconds, so these checks don't depend on the form's
      // labels.
      return Field<MediaPlayer>(form, "player").GetTime();
    }

    [Fact]
    public void StartNarrowsToTheListWithThePlayerReady()
    {
      WithForm(form =>
      {
        Assert.Equal("Be Vcr直播系统", form.Text);
        Assert.Equal(410, form.Width);
        Assert.NotNull(Field<MediaPlayer>(form, "player"));
        Assert.Equal(50, form.volumeTrackBar.Value);
        Assert.Equal("播放", form.tip.GetToolTip(form.PlayButton));
        Assert.Equal("00:00:00/00:00:00", form.DurationLabel.Text);
      });
    }

    [Fact]
    public void DoubleClickedLessonPlaysAndMovesOn()
    {
      WithForm(form =>
      {
        Point watermark = Field<Control>(form, "WatermarkBox").Location;
        PlaySample(form);
        Assert.Equal(1330, form.Width);
        Assert.True(form.media_is_open);
        Assert.Contains("【正在准备 王老师-第一课", form.PlayinfoLabel.Text);
        Assert.Equal(100, form.ProtrackBar.Maximum);
        Assert.StartsWith("00:00:01/00:00:10", form.DurationLabel.Text);
        // The watermark is expected to have moved from its start position after about a second of
        // playback.
        Assert.NotEqual(watermark, Field<Control>(form, "WatermarkBox").Location);
        Assert.True(Time(form) > 0.5);
      });
    }

    [Fact]
    public void LessonEndStopsPlaybackAndResetsTheLabels()
    {
      WithForm(form =>
      {
        PlaySample(form);
        // A click at the slider's full width seeks to the end, so the lesson finishes and the form
        // is expected to clear its labels.
        ClickAt(form.ProtrackBar, form.ProtrackBar.Width);
        Pump(() => !form.is_playing, 5000);
        Assert.False(form.is_playing);
        Assert.Equal("", form.PlayinfoLabel.Text);
        Assert.Equal("00:00:00/00:00:00", form.DurationLabel.Text);
      });
    }

    [Fact]
    public void PlayButtonPausesAndGoesOn()
    {
      WithForm(form =>
      {
        PlaySample(form);
        // The colour of the top-left pixel of the button's normal picture tells which of the two
        // pictures it shows.
        Color pause = ((Bitmap)form.PlayButton.NormlBack).GetPixel(0, 0);
        form.PlayButton.PerformClick();
        Assert.False(form.is_playing);
        Assert.NotEqual(pause, ((Bitmap)form.PlayButton.NormlBack).GetPixel(0, 0));
        // Waits 300 ms for the pause to take effect, then expects the libvlc time to stay the same
        // over a further second.
        Pump(() => false, 300);
        double paused = Time(form);
        Pump(() => false, 1000);
        Assert.Equal(paused, Time(form));
        form.PlayButton.PerformClick();
        Assert.True(form.is_playing);
        Assert.Equal(pause, ((Bitmap)form.PlayButton.NormlBack).GetPixel(0, 0));
        Pump(() => Time(form) > paused + 0.5, 3000);
        Assert.True(Time(form) > paused + 0.5);
      });
    }

    [Fact]
    public void FiveSecondButtonsJumpOnAndBack()
    {
      WithForm(form =>
      {
        PlaySample(form);
        double start = Time(form);
        form.gofive.PerformClick();
        // The ranges allow for playback running on while waiting: a 5 s jump forward lands 4.5 to
        // 7 s past start, and a 5 s jump back lands 3 to 6 s earlier.
        Pump(() => Time(form) >= start + 4.5, 3000);
        Assert.InRange(Time(form), start + 4.5, start + 7);
        double on = Time(form);
        form.backfive.PerformClick();
        Pump(() => Time(form) < on - 3, 3000);
        Assert.InRange(Time(form), on - 6, on - 3);
      });
    }

    [Fact]
    public void ProgressBarSeeks()
    {
      WithForm(form =>
      {
        PlaySample(form);
        // Three quarters of the width gives about 75 of 100, which is about 7.5 s of the 10 s
        // sample. The 6 to 9 s range allows for slack and for playback moving on.
        ClickAt(form.ProtrackBar, form.ProtrackBar.Width * 3 / 4);
        Assert.InRange(form.ProtrackBar.Value, 60, 80);
        Pump(() => Time(form) >= 6, 3000);
        Assert.InRange(Time(form), 6, 9);
      });
    }

    [Fact]
    public void VolumeSliderAndSpeakerMuteAndBringItBack()
    {
      WithForm(form =>
      {
        // A quarter of the width gives about 25, which is checked loosely as 10 to 40 to allow for
        // how the slider maps pixels to values.
        ClickAt(form.volumeTrackBar, form.volumeTrackBar.Width / 4);
        int volume = form.volumeTrackBar.Value;
        Assert.InRange(volume, 10, 40);
        Assert.Equal(volume.ToString(), form.VocLabel.Text);
        // A picture box has no PerformClick, so its protected OnClick is called instead.
        Raise(form.volumePic, "OnClick", EventArgs.Empty);
        Assert.True(form.mute);
        Assert.Equal(0, form.volumeTrackBar.Value);
        Raise(form.volumePic, "OnClick", EventArgs.Empty);
        Assert.False(form.mute);
        Assert.Equal(volume, form.volumeTrackBar.Value);
        ClickAt(form.volumeTrackBar, 0);
        Assert.Equal("0", form.VocLabel.Text);
      });
    }

    [Fact]
    public void SpeedSliderSetsRateLabelWatermarkAndStep()
    {
      WithForm(form =>
      {
        PlaySample(form);
        // Setting Value alone does not raise the scroll handler the form uses, so OnScroll is
        // called by hand. At 20 the test expects "暂停时间:2" and a 2000 ms timer, one tenth of the
        // value in seconds. At 10 it expects 1000 ms and an empty label.
        form.RatetrackBar.Value = 20;
        Raise(form.RatetrackBar, "OnScroll", EventArgs.Empty);
        Assert.Equal("暂停时间:2", Field<Control>(form, "RateLabel").Text);
        Assert.False(Field<Control>(form, "WatermarkBox").Visible);
        Assert.Equal(2000, form.timer1.Interval);
        form.RatetrackBar.Value = 10;
        Raise(form.RatetrackBar, "OnScroll", EventArgs.Empty);
        Assert.Equal("", Field<Control>(form, "RateLabel").Text);
        Assert.True(Field<Control>(form, "WatermarkBox").Visible);
        Assert.Equal(1000, form.timer1.Interval);
      });
    }

    [Fact]
    public void InputButtonStopsAndGoesBackToTheList()
    {
      WithForm(form =>
      {
        PlaySample(form);
        form.StopButton.PerformClick();
        Assert.Equal(410, form.Width);
        Assert.False(form.media_is_open);
        Assert.Equal(0, form.ProtrackBar.Value);
        Assert.Equal("00:00:00/00:00:00", form.DurationLabel.Text);
        double time = Time(form);
        // The time must stay the same over a second, which shows playback stopped rather than only
        // the labels being reset.
        Pump(() => false, 1000);
        Assert.Equal(time, Time(form));
      });
    }

    [Fact]
    public void HideButtonHidesAndShowsTheList()
    {
      WithForm(form =>
      {
        form.HideButton.PerformClick();
        // Widths seen: 410 for the list alone, 920 after hiding from the start, and 1330 when the
        // list is shown again.
        Assert.Equal(920, form.Width);
        Assert.False(Field<Control>(form, "FindPanel").Visible);
        form.HideButton.PerformClick();
        Assert.Equal(1330, form.Width);
        Assert.True(Field<Control>(form, "FindPanel").Visible);
      });
    }

    [Fact]
    public void ClearLinkEmptiesTheList()
    {
      WithForm(form =>
      {
        AddLesson(form, "王老师-第一课", "sample.flv");
        Field<Control>(form, "EmptyTipBox").Hide();
        LinkLabel clear = Field<LinkLabel>(form, "ClearLinkLabel");
        // The handler gets the label's first link and is called directly.
        Raise(clear, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(clear.Links[0]));
        Assert.Equal(0, form.dgv1.Rows.Count);
        Assert.True(Field<Control>(form, "EmptyTipBox").Visible);
      });
    }

    [Fact]
    public void DownloadIsDisabled()
    {
      WithForm(form => Assert.Equal("亲！此功能内部禁用！", MessageOf(() => form.DownButton.PerformClick())));
    }

    [Fact]
    public void SearchListsTheClassLessons()
    {
      WithForm(form =>
      {
        // Passing done makes MessageOf return null as soon as three rows appear. A box shown
        // earlier would make the Null check fail.
        Assert.Null(MessageOf(() => Search(form, SampleLink), () => form.dgv1.Rows.Count == 3));
        Assert.Equal(3, form.dgv1.Rows.Count);
        Assert.Equal("王老师-第一课 认识直播", form.dgv1.Rows[0].Cells[0].Value);
        Assert.Equal("1001", form.dgv1.Rows[0].Cells[1].Value);
        Assert.Equal("http://smart.lorlatia.net/media/sample.flv", form.dgv1.Rows[0].Cells[2].Value);
        Assert.Equal("李老师-第三课 尚未上传", form.dgv1.Rows[2].Cells[0].Value);
        Assert.False(Field<Control>(form, "LoadingBox").Visible);
        // A play.html link with extra parameters is accepted as well, and the new search leaves a
        // single row in place of the three.
        Assert.Null(MessageOf(() => Search(form, "http://smart.lorlatia.net/raltaTor/live/play.html?classid=1001&user_id=1001&customer_id=2"), () => form.dgv1.Rows.Count == 1));
        Assert.Equal("张老师-第一课 课后答疑", form.dgv1.Rows[0].Cells[0].Value);
      });
    }

    [Fact]
    public void SearchRefusesEmptyOrForeignLinks()
    {
      WithForm(form =>
      {
        // Neither an empty link nor one without the raltaTor path segment is accepted; both give
        // the same message and add no rows.
        Assert.Equal("请粘贴正确的直播链接", MessageOf(() => Search(form, "")));
        Assert.Equal("请粘贴正确的直播链接", MessageOf(() => Search(form, "http://smart.lorlatia.net/live/index.html?classid=1001")));
        Assert.Equal(0, form.dgv1.Rows.Count);
      });
    }

    [Fact]
    public void SearchForAnUnknownClassReportsTheServer()
    {
      WithForm(form =>
      {
        // An unknown class id is expected to produce the server error message and no rows.
        Assert.StartsWith("ic查询服务器异常", MessageOf(() => Search(form, "http://smart.lorlatia.net/raltaTor/live/index.html?classid=9999")));
        Assert.Equal(0, form.dgv1.Rows.Count);
      });
    }

    [Fact]
    public void ListedLessonsPlayOverHttpOrReportAMissingVideo()
    {
      WithForm(form =>
      {
        Search(form, SampleLink);
        Pump(() => form.dgv1.Rows.Count == 3, 10000);
        // The third row's lesson has no video yet, so double-clicking it reports that and opens
        // nothing.
        Assert.Equal("亲!还没有该课程", MessageOf(() => DoubleClick(form, 2)));
        Assert.False(form.media_is_open);
        DoubleClick(form, 0);
        Pump(() => form.ProtrackBar.Value >= 10, 10000);
        Assert.Equal(1330, form.Width);
        Assert.True(form.media_is_open);
        Assert.StartsWith("00:00:01/00:00:10", form.DurationLabel.Text);
      });
    }

    [Fact]
    public void GetBokeccReturnsTheRoomsHdFlv()
    {
      WithForm(form =>
      {
        // GetBokecc takes a room id and a second id and returns the room's hd flv url, or an empty
        // string when the room has none.
        Assert.Equal("http://smart.lorlatia.net/media/sample-hd.flv", form.GetBokecc("20001", "7"));
        Assert.Equal("", form.GetBokecc("20002", "7"));
      });
    }
  }
}
