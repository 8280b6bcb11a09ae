/*
 * Implements a skinned WinForms course player window around a MediaPlayer that draws into panel2.
 * A pasted link is reduced to an id and hashed with SHA-1, and a background task fetches a lesson
 * list whose '&'-separated entries are DES-decrypted into grid rows. Double-clicking a row queues
 * Play, which widens the window and then opens the URL on the UI thread through StartMedia.
 * Playback state lives in is_playing and media_is_open, and in ProtrackBar, whose value counts
 * tenths of a second and is advanced by timer1 rather than read from the player on every tick.
 * InitializePlayer runs from Load and creates the player that every control handler uses.
 */
namespace Vlc
{
  using System;
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Resources;
  using System.Runtime.InteropServices;
  using System.Security.Cryptography;
  using System.Text;
  using System.Threading;
  using System.Threading.Tasks;
  using System.Windows.Forms;
  using MediaPlayback;
  using MB.Controls;
  using Newtonsoft.Json;
  using Newtonsoft.Json.Linq;

  public partial class MainForm : CCWin.CCSkinMain
  {
    /// <summary>
    /// Created in InitializePlayer, so the handlers that use it depend on the Load event having run
    /// first.
    /// </summary>
    private MediaPlayer player;
    /// <summary>
    /// Set by resume, seek and a successful open, and cleared by pause, stop and end of media;
    /// timer1_Tick only advances progress while it is true.
    /// </summary>
    public bool is_playing;
    public bool media_is_open;
    public string pluginPath;
    public ToolTip tip;
    public Random Randomizer;
    /// <summary>
    /// Last non-zero volume, which unmuting restores; it starts at 50 to match the initial trackbar
    /// value.
    /// </summary>
    public int SavedVolume;
    /// <summary>
    /// Toggled only by volumePic_Click; dragging the volume bar to zero does not change it.
    /// </summary>
    public bool mute;

    public MainForm()
    {
      this.InitializeComponent();
      // The path is built from the current working directory, not the executable's folder, and
      // keeps a trailing backslash for MediaPlayer.
      this.pluginPath = Environment.CurrentDirectory + @"\plugins\";
      this.tip = new ToolTip();
      this.Randomizer = new Random();
      this.SavedVolume = 50;
    }

    [DllImport("wininet.dll")]
    private static extern bool InternetGetConnectedState(out int flags, int reserved);

    /// <summary>
    /// ReleaseCapture and SendMessage, together with the three constants below, let a mouse-down on
    /// a control drag the window: once capture is released, WM_SYSCOMMAND with SC_MOVE + HTCAPTION
    /// (0xF012) starts the system move loop.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();

    [DllImport("user32.dll")]
    public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

    public const int WM_SYSCOMMAND = 0x0112;

    public const int SC_MOVE = 0xF010;

    public const int HTCAPTION = 0x0002;

    /// <summary>
    /// Returns only the boolean result of the wininet query; the connection flags are discarded.
    /// </summary>
    private bool IsConnected()
    {
      int flags;
      return InternetGetConnectedState(out flags, 0);
    }

    /// <summary>
    /// Calls the remote list API, passing vid as both userid and t and uid as roomid. It returns
    /// the sourceurl of an entry named "HD" whose URL contains ".flv". If several entries match,
    /// the last one wins; if none match, or if any exception occurs, the result is "".
    /// </summary>
    public string GetBokecc(string uid, string vid)
    {
      try
      {
        String classurl = "";
           string dataString = this.GetHtml("http://spark.bokecc.com/api/sparklist?userid=" + vid + "&roomid=" + uid + "&page=1&ratio=&t=" + vid + "&v=8");
           // The response is JSONP, so "cb({...})" becomes "{...}". Every ')' is removed,
           // including any inside JSON strings. If GetHtml returned "", IndexOf gives -1,
           // Substring(0) leaves "" and the parse is skipped.
           dataString = dataString.Substring(dataString.IndexOf("(")+1);
           dataString = dataString.Replace(")", "");
           if (dataString != "")
           {
            JObject json = (JObject)JsonConvert.DeserializeObject(dataString);

             JArray data= (JArray)json["data"];
              foreach (JObject myobj in data)
              {
                 string sourceurl =  myobj.Value<string>("sourceurl");
                 string singlename =  myobj.Value<string>("name");
                 // A missing sourceurl yields null, and Contains then throws. The outer catch
                 // handles it and discards any match already found.
                 if(sourceurl.Contains(".flv") && singlename == "HD"){
                    classurl = sourceurl;    
                 }
              }
              //End Foreach

           }

           return classurl;
      }
      catch (Exception e)
      {

          Console.Write(e.Message);
          return "";
      }

      

    }
    /// <summary>
    /// Performs a synchronous GET. UriBuilder supplies a scheme if the string lacks one. Any
    /// failure, including a non-success status reported as a WebException, is written to the
    /// console and returned as "", which callers treat as "no data".
    /// </summary>
    public string GetHtml(string url)
    {
      try
      {
       
        System.UriBuilder myUri = new UriBuilder(url);

            //创建HttpWebRequest对象
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(myUri.Uri);
            //发送请求并获取相应回应数据
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream responseStream = response.GetResponseStream();

            //流格式转换
            StreamReader streamReaderForUTF8 = new StreamReader(responseStream);
            string html = streamReaderForUTF8.ReadToEnd();

            // Resources are closed only after the whole body has been read.
            request.Abort();
            response.Close();
            streamReaderForUTF8.Close();
            responseStream.Close();
            return html;
           
      }
      catch (Exception e)
      {

          Console.Write(e.Message);
          return "";
      }



    }
    /// <summary>
    /// Returns the suffix that begins at the first occurrence of s, with s included. For example,
    /// "abc=12" with "=" gives IndexOf 3 and length 6-3=3, so the result is "=12". If s is absent,
    /// IndexOf is -1 and Substring throws.
    /// </summary>
    public string GetStrRight(string str, string s)
    {

         string Strinfo = str.Substring(str.IndexOf(s), str.Length - str.Substring(0, str.IndexOf(s)).Length);
        return Strinfo;
    }

    private void MainForm_Load(object sender, EventArgs e)
    {
      this.InitializePlayer();
    }

    private void InitializePlayer()
    {
      // 410 is the collapsed width that shows only the search panel; ExpandWindow later widens the
      // window to 1330.
      this.Width = 410;
      
      this.player = new MediaPlayer(this.pluginPath);
      // The player renders into panel2's native window handle.
      this.player.SetWindowHandle((int)this.panel2.Handle);
      this.DurationLabel.Text = "00:00:00/00:00:00";
      this.is_playing = false;
      this.media_is_open = false;
      this.volumeTrackBar.Value = 50;
      this.player.SetVolume(this.volumeTrackBar.Value);
      this.WatermarkBox.Image = global::player233.Properties.Resources.WatermarkImage;
      this.WatermarkBox.BringToFront();
      this.tip.ShowAlways = true;
      this.tip.SetToolTip(this.PlayButton, "播放");
      this.tip.SetToolTip(this.gofive, "前进5秒");
      this.tip.SetToolTip(this.backfive, "后退5秒");
      this.tip.SetToolTip(this.DownButton, "下载");
      this.tip.SetToolTip(this.StopButton, "输入");
      this.tip.SetToolTip(this.HideButton, "窗口伸缩");
    }

    private void dgv1_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {

    }

    /// <summary>
    /// Called from a thread-pool thread, so the label update and the resize are marshalled with
    /// Invoke. Invoke blocks, so the "preparing" text appears before the media open is queued to
    /// the pool again, where StartMedia marshals back to the UI thread.
    /// </summary>
    private void Play(string title, String url)
    {
      this.PlayinfoLabel.Invoke(new MethodInvoker(delegate
      {
        this.PlayinfoLabel.Text = "";
        this.PlayinfoLabel.Text = " 【正在准备 " + title;
        this.WatermarkBox.Show();
      }));
      this.Invoke(new MethodInvoker(this.ExpandWindow));
      ThreadPool.QueueUserWorkItem(delegate { StartMedia(url); });
    }

    private void ExpandWindow()
    {
      if (this.Width != 1330)
      {
        this.Width = 1330;
      }
    }

    /// <summary>
    /// The whole open runs inside Invoke, so OpenMedia executes on the UI thread. The timer is
    /// stopped first so that ticks do not advance the bar during the open. On failure both flags
    /// stay false and a message box is shown. Exceptions raised inside the delegate surface through
    /// Invoke and are only written to the console.
    /// </summary>
    private void StartMedia(string url)
    {
      try
      {
        Invoke(new MethodInvoker(delegate {
          this.timer1.Stop();
          this.is_playing = false;
          this.media_is_open = false;
          if (this.player.OpenMedia(url))
          {
            this.is_playing = true;
            this.media_is_open = true;
            this.timer1.Start();
          }
          else
          {
            MessageBox.Show(this, "亲!还没有该课程", "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
        }));
      }
      catch (Exception exception)
      {
        Console.Write(exception.Message);
      }
    }

    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Environment.Exit ends the whole process, including pending thread-pool work.
      Environment.Exit(0);
    }

    private void DownButton_Click(object sender, EventArgs e)
    {
      MessageBox.Show(this, "亲！此功能内部禁用！", "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// Toggles between pausing and resuming. On resume it seeks to the bar position, plays, then
    /// snaps the bar to the player's time: a bar value of 1234 gives SetTime(123), and a reported
    /// time of 123.x sets the bar to 1230.
    /// </summary>
    private void PlayButton_Click(object sender, EventArgs e)
    {
      if (this.is_playing)
      {
        this.player.Pause();
        this.timer1.Stop();
        this.is_playing = false;
        this.PlayButton.NormlBack = global::player233.Properties.Resources.PlayImage;
        this.PlayButton.MouseBack = global::player233.Properties.Resources.PlayHoverImage;
        this.PlayButton.DownBack = global::player233.Properties.Resources.PlayImage;
      }
      else
      {
        this.player.SetTime(this.ProtrackBar.Value / 10);
        this.player.Play();
        this.ProtrackBar.Value = ((int)this.player.GetTime()) * 10;
        this.timer1.Start();
        this.is_playing = true;
        this.PlayButton.NormlBack = global::player233.Properties.Resources.PauseImage;
        this.PlayButton.MouseBack = global::player233.Properties.Resources.PauseHoverImage;
        this.PlayButton.DownBack = global::player233.Properties.Resources.PauseImage;
        this.media_is_open = true;
      }
    }

    /// <summary>
    /// Pauses, then truncates the current time to whole seconds and subtracts 5, clamping at 0: 3.7
    /// s gives 3-5=-2, so playback seeks to 0. It then plays, resyncs the bar and shows the pause
    /// icon, but does not restart timer1.
    /// </summary>
    private void backfive_Click(object sender, EventArgs e)
    {
      this.player.Pause();
      int seconds = ((int)this.player.GetTime()) - 5;
      if (seconds > 0)
      {
        this.player.SetTime(seconds);
      }
      else
      {
        this.player.SetTime(0.0);
      }
      this.player.Play();
      this.ProtrackBar.Value = ((int)this.player.GetTime()) * 10;
      this.is_playing = true;
      this.PlayButton.NormlBack = global::player233.Properties.Resources.PauseImage;
      this.PlayButton.MouseBack = global::player233.Properties.Resources.PauseHoverImage;
      this.PlayButton.DownBack = global::player233.Properties.Resources.PauseImage;
    }

    /// <summary>
    /// Mirrors backfive_Click with +5 seconds; the target is not clamped to the duration.
    /// </summary>
    private void gofive_Click(object sender, EventArgs e)
    {
      this.player.Pause();
      int seconds = ((int)this.player.GetTime()) + 5;
      if (seconds > 0)
      {
        this.player.SetTime(seconds);
      }
      else
      {
        this.player.SetTime(0.0);
      }
      this.player.Play();
      this.ProtrackBar.Value = ((int)this.player.GetTime()) * 10;
      this.is_playing = true;
      this.PlayButton.NormlBack = global::player233.Properties.Resources.PauseImage;
      this.PlayButton.MouseBack = global::player233.Properties.Resources.PauseHoverImage;
      this.PlayButton.DownBack = global::player233.Properties.Resources.PauseImage;
    }

    /// <summary>
    /// ValueChanged also fires when code sets the value, as volumePic_Click does. Zero is not
    /// stored, so SavedVolume keeps the last audible level for unmuting.
    /// </summary>
    private void volumeTrackBar_ValueChanged(object sender, EventArgs e)
    {
      if (this.volumeTrackBar.Value != 0)
      {
        this.SavedVolume = this.volumeTrackBar.Value;
      }
      this.player.SetVolume(this.volumeTrackBar.Value);
      if (this.volumeTrackBar.Value == 0)
      {
        this.volumePic.Image = global::player233.Properties.Resources.MuteImage;
      }
      else
      {
        this.volumePic.Image = global::player233.Properties.Resources.VolumeImage;
      }
    }

    /// <summary>
    /// Muting sets the bar to 0, which also triggers volumeTrackBar_ValueChanged. Because that
    /// handler skips zero, SavedVolume still holds the pre-mute level when unmuting restores it.
    /// </summary>
    private void volumePic_Click(object sender, EventArgs e)
    {
      if (!this.mute)
      {
        this.volumeTrackBar.Value = 0;
        this.player.SetVolume(this.volumeTrackBar.Value);
        this.volumePic.Image = global::player233.Properties.Resources.MuteImage;
        this.mute = true;
      }
      else
      {
        this.volumeTrackBar.Value = this.SavedVolume;
        this.player.SetVolume(this.volumeTrackBar.Value);
        this.volumePic.Image = global::player233.Properties.Resources.VolumeImage;
        this.mute = false;
      }
    }

    /// <summary>
    /// 0xe10 is 3600 seconds per hour. For example, 3725 gives 1 hour, and the remainder 125 gives
    /// 2 minutes and 5 seconds, so the result is "01:02:05".
    /// </summary>
    private string FormatTime(int n)
    {
      int hours = n / 0xe10;
      n = n % 0xe10;
      int minutes = n / 60;
      int seconds = n % 60;
      return string.Format("{0:d2}:{1:d2}:{2:d2}", hours, minutes, seconds);
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
      try
      {
        if (this.is_playing)
        {
          // The maximum is recomputed on every tick from the player's duration in tenths of a
          // second.
          this.ProtrackBar.Maximum = ((int)this.player.GetDuration()) * 10;
          // Reaching the maximum ends playback and resets the labels and watermark; media_is_open
          // is left unchanged.
          if (this.ProtrackBar.Value >= this.ProtrackBar.Maximum)
          {
            Console.Write("-------时间等于最大值，双元播放停止！-----");
            this.player.Stop();
            this.timer1.Stop();
            this.PlayinfoLabel.Text = "";
            this.DurationLabel.Text = "00:00:00/00:00:00";
            this.is_playing = false;
            this.WatermarkBox.Hide();
          }
          else
          {
            Console.Write(this.ProtrackBar.Value + "&");
            if (this.ProtrackBar.Value > this.ProtrackBar.Maximum)
            {
                Console.Write("-------进度已到-----");
              return;
            }
            
              // Progress is advanced by the rate bar's value in tenths on each tick instead of
              // being read from the player, so the bar tracks playback only as far as the timer
              // interval matches that step.
              this.ProtrackBar.Value += this.RatetrackBar.Value;
            this.DurationLabel.Text = string.Format("{0}/{1}", this.FormatTime(this.ProtrackBar.Value / 10), this.FormatTime(this.ProtrackBar.Maximum / 10));
          }
        }
        else
        {
          Console.Write("-------未处于播放状态，双元播放停止！-----");
        }
      }
      catch (Exception exception)
      {
        Console.Write(exception.Message);
      }
    }

    private void SkinPictureBox1_MouseDown(object sender, MouseEventArgs e)
    {
      ReleaseCapture();
      // Starts the system window move, as explained with the P/Invoke declarations.
      SendMessage(base.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
    }

    private void StopButton_Click(object sender, EventArgs e)
    {
      // The search layout is restored only when the grid is hidden. 0x4dc is x=1244 for the
      // watermark, and 0x23 is y=35.
      if (!this.dgv1.Visible)
      {
        this.WatermarkBox.Location = new Point(0x4dc, 100);
        this.FindPanel.Show();
        this.PlayerPanel.Location = new Point(410, 0x23);
      }
      // The window always collapses to the 410-pixel search-only width, and player state and the
      // progress display are reset.
      this.Width = 410;
      this.player.Stop();
      this.timer1.Stop();
      this.is_playing = false;
      this.media_is_open = false;
      this.PlayButton.NormlBack = global::player233.Properties.Resources.PlayImage;
      this.PlayButton.MouseBack = global::player233.Properties.Resources.PlayHoverImage;
      this.PlayButton.DownBack = global::player233.Properties.Resources.PlayImage;
      this.DurationLabel.Text = "00:00:00/00:00:00";
      this.ProtrackBar.Value = 0;
    }

    private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Clears the lesson grid and shows the empty-list placeholder, exactly as
      // ClearList_LinkClicked does.
      this.dgv1.Rows.Clear();
      this.EmptyTipBox.Show();
    }

    private void ClearList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      this.dgv1.Rows.Clear();
      this.EmptyTipBox.Show();
    }

    private void HideButton_Click(object sender, EventArgs e)
    {
      // The button's Tag holds the state: "0" means the list is shown. It must be set beforehand,
      // or ToString on a null Tag throws. Hiding the list uses width 920 and moves the player to
      // x=2; showing it uses 0x532 (1330) and moves the player back to x=410.
      if (this.HideButton.Tag.ToString() == "0")
      {
        this.HideButton.NormlBack = global::player233.Properties.Resources.ShowListImage;
        this.HideButton.MouseBack = global::player233.Properties.Resources.ShowListImage;
        this.HideButton.DownBack = global::player233.Properties.Resources.ShowListImage;
        this.Width = 920;
        this.PlayerPanel.Location = new Point(2, 0x23);
        this.FindPanel.Hide();
        this.HideButton.Tag = "1";
      }
      else
      {
        this.HideButton.NormlBack = global::player233.Properties.Resources.HideListImage;
        this.HideButton.MouseBack = global::player233.Properties.Resources.HideListImage;
        this.HideButton.DownBack = global::player233.Properties.Resources.HideListImage;
        this.Width = 0x532;
        this.PlayerPanel.Location = new Point(410, 0x23);
        this.FindPanel.Show();
        if (this.dgv1.Rows.Count == 0)
        {
          this.EmptyTipBox.Show();
        }
        this.HideButton.Tag = "0";
      }
    }

    private void MoveWatermark(object sender, EventArgs e)
    {
      // Random.Next excludes its upper bound, so x falls in 400..799 and y in 400..599.
      int x = this.Randomizer.Next(400, 800);
      int y = this.Randomizer.Next(400, 600);
      this.WatermarkBox.Location = new Point(x, y);
    }

    private void VCRlogo_Click(object sender, EventArgs e)
    {
      // Mutes the player directly, without updating the volume bar, the icon or the mute flag.
      this.player.SetMute(true);
    }

    private void dgv1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // Only double-clicks in column 0 start playback. Cells 0 to 2 of the current row supply the
      // title, id and URL; a null cell value makes ToString throw.
      if (e.ColumnIndex == 0)
      {
        this.ProtrackBar.Value = 0;
        this.DurationLabel.Text = "00:00:00/00:00:00";
        this.PlayButton.NormlBack = global::player233.Properties.Resources.PauseImage;
        this.PlayButton.MouseBack = global::player233.Properties.Resources.PauseHoverImage;
        this.PlayButton.DownBack = global::player233.Properties.Resources.PauseImage;
        string title = this.dgv1.CurrentRow.Cells[0].Value.ToString();
        string classid = this.dgv1.CurrentRow.Cells[1].Value.ToString();
        string playurl = this.dgv1.CurrentRow.Cells[2].Value.ToString();
        if ((playurl != "") || !playurl.Contains(".flv"))
        {
          // Play blocks on Invoke, so it is queued to the thread pool rather than called on the UI
          // thread.
          ThreadPool.QueueUserWorkItem(delegate {
              this.Play(title, playurl);
          });
        }
        else
        {
          MessageBox.Show(this, "亲！暂无此课程直播", "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
      }
    }

    /// <summary>
    /// Unlike ValueChanged, a user scroll stores even zero in SavedVolume and also updates
    /// VocLabel.
    /// </summary>
    private void volumeTrackBar_Scroll(object sender, ScrollEventArgs e)
    {
      this.SavedVolume = this.volumeTrackBar.Value;
      this.VocLabel.Text = this.SavedVolume.ToString();
      this.player.SetVolume(this.volumeTrackBar.Value);
      if (this.volumeTrackBar.Value == 0)
      {
        this.volumePic.Image = global::player233.Properties.Resources.MuteImage;
      }
      else
      {
        this.volumePic.Image = global::player233.Properties.Resources.VolumeImage;
      }
    }

    /// <summary>
    /// Seeking happens only while playing: the bar's tenths are converted to whole seconds, then
    /// the bar snaps to the player's actual time.
    /// </summary>
    private void ProtrackBar_Scroll(object sender, ScrollEventArgs e)
    {
      if (this.is_playing)
      {
        this.player.SetTime(this.ProtrackBar.Value / 10);
        this.ProtrackBar.Value = ((int)this.player.GetTime()) * 10;
      }
    }

    private void LogoBox_MouseDown(object sender, MouseEventArgs e)
    {
      ReleaseCapture();
      SendMessage(base.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
    }

    private void PlayerPanel_MouseDown(object sender, MouseEventArgs e)
    {
      ReleaseCapture();
      SendMessage(base.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
    }

    /// <summary>
    /// The key bytes are used as given, and the IV is resized to 8 bytes, padded with zeros or
    /// truncated. DESCryptoServiceProvider defaults to CBC mode with PKCS7 padding. There are three
    /// outcomes: the decrypted UTF-8 text; the input unchanged if creating the decryptor or
    /// decrypting fails; or "false" if the input is not valid Base64.
    /// </summary>
    public string DES_Decrypt(string encryptedString, string key, string iv)//DES解密工具类

    {
      try

      {
        byte[] Key = Encoding.UTF8.GetBytes(key);

        byte[] Iv = Encoding.UTF8.GetBytes(iv);
        Array.Resize(ref Iv, 8);
        DESCryptoServiceProvider sp = new DESCryptoServiceProvider();

        using (MemoryStream ms = new MemoryStream())

        {
          // Base64 decoding sits outside the inner try, so a FormatException reaches the outer
          // catch and yields "false".
          byte[] DataToDecrypt = Convert.FromBase64String(encryptedString);//注意，这里将输入的字符串解码，所以输入的字符串必须是Base64编码
          try
          {
            using (CryptoStream cs = new CryptoStream(ms, sp.CreateDecryptor(Key, Iv), CryptoStreamMode.Write))
            {
              cs.Write(DataToDecrypt, 0, DataToDecrypt.Length);

              // FlushFinalBlock removes padding, and a padding mismatch throws into the inner
              // catch.
              cs.FlushFinalBlock();
            }

            return Encoding.UTF8.GetString(ms.ToArray());
          }
          catch
          {
            return encryptedString;
          }
        }
      }
      catch
      {

      }

      return "false";
    }

    private void SearchButton_Click(object sender, EventArgs e)
    {
      // The link must be non-empty and contain the marker substring.
      if (this.UrlTextBox.Text == string.Empty || !this.UrlTextBox.Text.Contains("raltaTor")){
        MessageBox.Show(this, "请粘贴正确的直播链接", "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      } else {

      this.dgv1.Rows.Clear();
      string classid = "";
      if (this.UrlTextBox.Text.Contains("index.html")){
          // The id is whatever follows the last "index.html" (10 characters). Otherwise it lies
          // between "&user_id=" (9 characters) and "&customer_id": "...&user_id=42&customer_id=7"
          // gives "42". If "&customer_id" is missing, IndexOf is -1 and Substring throws.
          classid = this.UrlTextBox.Text.Substring(this.UrlTextBox.Text.LastIndexOf("index.html")+10);
      } else {
        classid = this.UrlTextBox.Text.Substring(this.UrlTextBox.Text.LastIndexOf("&user_id=")+9);
        classid = classid.Substring(0,classid.IndexOf("&customer_id"));
      }
      // The 40-character uppercase hex digest is cut to the 20 characters at offsets 10 through
      // 29, which become the lesson key in the request path.
      classid = SHA1(classid, Encoding.UTF8);
      classid = classid.Substring(10, 20);
      // Fetching runs on a Task so the UI stays responsive; getclasslist marshals its own UI
      // updates.
      new Task(()=>{
        this.getclasslist(classid);  
      }).Start();
      }
      

    }
    /// <summary>
    /// BitConverter yields "AB-CD-..." pairs; removing the dashes leaves 40 uppercase hex
    /// characters. Any failure is rethrown with a prefixed message.
    /// </summary>
    public static string SHA1(string content, Encoding encode)
    {
        try
        {
            System.Security.Cryptography.SHA1 sha1 = new SHA1CryptoServiceProvider();
            byte[] bytes_in = encode.GetBytes(content);
            byte[] bytes_out = sha1.ComputeHash(bytes_in);
            sha1.Dispose();
            string result = BitConverter.ToString(bytes_out);
            result = result.Replace("-", "");
            return result;
        }
        catch (Exception ex)
        {
            throw new Exception("SHA1加密出错：" + ex.Message);
        }
    }
  //通过Htp获取数据初始化课程
    private void getclasslist(String classid){
        
      // Runs on a background task, so every UI change goes through Invoke. An empty response shows
      // the empty-result prompt. Otherwise each non-empty '&' piece is decrypted and parsed, and a
      // failure on one piece shows a message box and moves on to the next.
      try
      {
         this.Invoke(new EventHandler(this.ShowLoading));
        string dataString = this.GetHtml("http://smart.lorlatia.net/live/study/ss/getpm_ss.json?callback=ss_getpm_ss&fun=lessons/"+classid+"/json.json");
        if(dataString != "") 
        {
          string[] ary = dataString.Split(new string[]{"&"}, StringSplitOptions.None);
          foreach(string e in ary) 
          {
              try {
                  if(e != "") {

                    // A decryption failure returns the input or "false". Neither contains "|||",
                    // so IndexOf returns -1, Substring throws, and the per-entry catch handles it.
                    string decrypted = DES_Decrypt(e, "2MFOPTX3", "mirevio");

                    // Fields are separated by "|||". The teacher is the first field, the title the
                    // second and the lesson id the third, and the play URL follows the last
                    // separator. For example, "T|||A|||L|||U" gives T, A, L and U. With only three
                    // fields the lesson-id step throws, so at least four are required.
                    string teachername = decrypted.Substring(0, decrypted.IndexOf("|||"));
                    string playurl = decrypted.Substring(decrypted.LastIndexOf("|||") + 3);
                    string title = decrypted.Substring(decrypted.IndexOf("|||") + 3);
                    title = title.Substring(0, title.IndexOf("|||"));
                    string lessonid = decrypted.Substring(decrypted.IndexOf("|||") + 3);
                    lessonid = lessonid.Substring(lessonid.IndexOf("|||") + 3);
                    lessonid = lessonid.Substring(0, lessonid.IndexOf("|||"));

                    // The play URL is encrypted a second time with the same key and IV.
                    playurl = DES_Decrypt(playurl, "2MFOPTX3", "mirevio");

                    this.dgv1.Invoke(new EventHandler(delegate
                    {
                        // RowIndex is shared by all entries but is written only on the UI thread
                        // inside this Invoke.
                        this.RowIndex = this.dgv1.Rows.Add();
                        this.dgv1.Rows[this.RowIndex].Cells[0].Value = teachername+"-"+title;
                        this.dgv1.Rows[this.RowIndex].Cells[1].Value = lessonid;
                        this.dgv1.Rows[this.RowIndex].Cells[2].Value = playurl;
                        this.dgv1.Rows[this.RowIndex].Cells[3].Value = "1";
                    }));
                   

                    
                  }
              }
              catch(Exception exception) 
              {
                MessageBox.Show(this, "错误信息:"+exception.Message);
              }
          }

          this.Invoke(new EventHandler(this.HideLoading));
         
        } else 
        {
          this.Invoke(new EventHandler(this.ShowEmptyResult));
          
        }
      } 
      catch(Exception e) 
      {
          this.Invoke(new EventHandler(delegate
            {
              this.LoadingBox.Hide();
              this.EmptyTipBox.Show();
              MessageBox.Show(this, "错误信息:"+e.Message, "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }));
      }

    }

    /// <summary>
    /// Used via Invoke at the start of a fetch; hides the empty placeholder and shows the spinner.
    /// </summary>
    private void ShowLoading(object sender, EventArgs e)
    {
      this.EmptyTipBox.Hide();
      this.LoadingBox.Show();
    }

    private void HideLoading(object sender, EventArgs e)
    {
      this.LoadingBox.Hide();
    }

    /// <summary>
    /// Shown when GetHtml returned "", which covers both network errors and empty bodies.
    /// </summary>
    private void ShowEmptyResult(object sender, EventArgs e)
    {
      this.LoadingBox.Hide();
      this.EmptyTipBox.Show();
      MessageBox.Show(this, "ic查询服务器异常！请重试或检查课程是否有效", "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    private void RatetrackBar_Scroll(object sender, EventArgs e)
    {
      // The rate is the bar value divided by 10. A value of 10 (rate 1.0) shows the watermark and
      // clears the label; any other value hides the watermark.
      this.player.Pause();
      float rate = this.RatetrackBar.Value / 10f;
      if (this.RatetrackBar.Value == 10)
      {
        this.WatermarkBox.Show();
        this.RateLabel.Text = "";
      }
      else
      {
        this.WatermarkBox.Hide();
        this.RateLabel.Text = "暂停时间:"+rate.ToString();
      }
      this.player.SetRate(rate);
      // The interval is the truncated rate times 1000 ms. Combined with timer1_Tick adding the bar
      // value in tenths, a value of 20 gives a 2000 ms tick that adds 20 tenths, which is 2
      // seconds.
      this.timer1.Interval = ((int)rate) * 0x3e8;
      this.player.Play();
    }

    /// <summary>
    /// Index of the grid row most recently added by getclasslist.
    /// </summary>
    public int RowIndex = 0;
  }
}
