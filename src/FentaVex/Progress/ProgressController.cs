/*
 * Drives WinForms progress controls from a shared ProgressStatus that worker code updates.
 * ProgressStatus splits the 0–100 bar into ordered partitions, each with a share, a message format
 * and a determinate flag. The worker advances CurrentProgressPos and sets ProgressValue and
 * TotalCount. ProgressController polls that object on each Timer tick, copies the computed
 * percentage and formatted text onto its bar and labels, and switches the bar between marquee and
 * block styles when the partition changes. Start begins the polling and Stop halts it, and both
 * raise OnStartStop.
 */
using System;

using System.Collections.Generic;

using System.Windows.Forms;

namespace FentaVex.Progress
{
    public class ProgressController
    {
        /// <summary>
        /// Raised with isStart true from Start and false from Stop, after any control visibility
        /// change.
        /// </summary>
        public delegate void StartStopHandler(object Source, bool isStart);
        public event StartStopHandler OnStartStop;

        private ProgressBar ProgressBar;
        private PictureBox WheelProgressImage;
        private Timer UpdateTimer;
        private Label ProgressLabel;

        /// <summary>
        /// Optional and public, so it can be set after construction; on each tick it gets the same
        /// status text as the label.
        /// </summary>
        public ToolStripStatusLabel ProgressToolStripStatusLabel;

        /// <summary>
        /// Shared with the code doing the work, which updates it while the timer reads it; if it is
        /// not set before Start, Start creates a one-partition default.
        /// </summary>
        public ProgressStatus ProgressStatus;

        /// <summary>
        /// Partition index seen at the last style update, compared on each tick to detect a change
        /// of partition.
        /// </summary>
        private int currentProgressPos;
        /// <summary>
        /// When true, Start shows and Stop hides every supplied control.
        /// </summary>
        public bool IsShowControlsOnStartStop;

        public ProgressController(ProgressBar pbar, PictureBox wheel, Label label, int updateSecond)
        {
            ProgressBar = pbar;

            // Set progress bar to 100 to make it more intuitive
            if (ProgressBar != null) { ProgressBar.Maximum = 100; }

            ProgressLabel = label;

            WheelProgressImage = wheel;

            UpdateTimer = new Timer();
            // Timer.Interval counts milliseconds, so updateSecond is used as a millisecond value.
            UpdateTimer.Interval = updateSecond;

            UpdateTimer.Tick += new EventHandler(UpdateTimer_Tick);

            currentProgressPos = 0;

            IsShowControlsOnStartStop = false;
        }

        public void SetProgressStatus_Obj(ProgressStatus obj)
        {
            this.ProgressStatus = obj;
        }

        public void ShowControls(bool isShow)
        {
            if (ProgressBar != null) { ProgressBar.Visible = isShow; }
            if (WheelProgressImage != null) { WheelProgressImage.Visible = isShow; }
            if (ProgressLabel != null) { ProgressLabel.Visible = isShow; }

            if (ProgressToolStripStatusLabel != null) { ProgressToolStripStatusLabel.Visible = isShow; }
        }

        public void Start()
        {
            // If user does not set initialize status, initialize it with a default setting
            if (this.ProgressStatus == null)
            {
                this.ProgressStatus = new ProgressStatus();

                // The default is one indeterminate partition, so the bar shows a marquee and the
                // label shows the fixed text with no placeholders.
                this.ProgressStatus.progressPartitionList.Add(
                    new ProgressPartition()
                    {
                        progressStrFormat = "Processing",
                        percentage = 0,
                        isIndeterminate = true
                    });
            }

            currentProgressPos = 0;
            if (ProgressBar != null) { ProgressBar.Value = 0; }
            if (ProgressLabel != null) { ProgressLabel.Text = ""; }

            if (IsShowControlsOnStartStop) { ShowControls(true); }

            // The handler runs before the timer starts, so it sees the reset controls before any
            // tick.
            if (OnStartStop != null) { OnStartStop(this, true); }
            UpdateTimer.Start();
        }

        public void Stop()
        {
            // Stopping the timer first means no tick touches the controls while they are being
            // hidden or the handler runs.
            UpdateTimer.Stop();
            if (IsShowControlsOnStartStop) { ShowControls(false); }

            if (OnStartStop != null) { OnStartStop(this, false); }
        }

        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            try {
                // Any exception from these assignments is swallowed so the timer keeps running,
                // for example a percentage outside the bar's 0–100 range or a format string that
                // does not match its arguments.
                if (ProgressBar != null) { ProgressBar.Value = (int)(this.ProgressStatus.CurrentPercentage); }
                if (ProgressLabel != null) { ProgressLabel.Text = this.ProgressStatus.CurrentStatus; }
                if (ProgressToolStripStatusLabel != null) { ProgressToolStripStatusLabel.Text = this.ProgressStatus.CurrentStatus; }
            }
            catch (Exception){
                // silent ignore
            }

            // The style is refreshed whenever the partition changes, and also on every tick while
            // still at partition zero, because the stored position starts at zero.
            if (this.ProgressStatus.CurrentProgressPos != currentProgressPos  || currentProgressPos == 0)
            {
                if (ProgressBar != null)
                {
                    if (this.ProgressStatus.progressPartitionList[this.ProgressStatus.CurrentProgressPos].isIndeterminate)
                    {
                        ProgressBar.Style = ProgressBarStyle.Marquee;
                    }
                    else
                    {
                        ProgressBar.Style = ProgressBarStyle.Blocks;
                    }
                }

                currentProgressPos = this.ProgressStatus.CurrentProgressPos;
            }
        }
    }

    public class ProgressPartition
    {
        public string progressStrFormat;
        /// <summary>
        /// Share of the 0–100 bar this partition covers; shares of finished partitions are summed
        /// into the bar value.
        /// </summary>
        public int percentage;
        public bool isIndeterminate;

        public ProgressPartition()
        {

        }

        public ProgressPartition(string messageFormat, int percentage, bool isIndeterminate)
        {
            this.progressStrFormat = messageFormat;
            this.percentage = percentage;
            this.isIndeterminate = isIndeterminate;
        }
    }

    public class ProgressStatus
    {
        public List<ProgressPartition> progressPartitionList = new List<ProgressPartition>();

        public long ProgressValue;
        public long TotalCount;

        private int mCurrentProgressPos;
        /// <summary>
        /// Running sum of the shares of partitions already passed; the current partition's progress
        /// is added on top of it.
        /// </summary>
        private int mCurrentPercentageStart;

        public string currentDir;

        public bool isFinished;

        public ProgressStatus()
        {
            ProgressValue = 0;
            TotalCount = 0;
            mCurrentProgressPos = 0;
            mCurrentPercentageStart = 0;

            isFinished = false;
        }

        public void Reset()
        {
            ProgressValue = 0;
            TotalCount = 0;
            mCurrentProgressPos = 0;
            mCurrentPercentageStart = 0;

            isFinished = false;

            // The partition list is emptied too, so partitions must be added again before
            // CurrentPercentage or CurrentStatus is read.
            progressPartitionList.Clear();
        }

        public int CurrentProgressPos {
            get
            {
                return mCurrentProgressPos;
            }
            // Assigning adds the share of the partition just before value to the running start, so
            // positions must be assigned once each, in order 1, 2, 3 and so on; assigning 0
            // indexes -1 and throws.
            set
            {
                mCurrentProgressPos = value;
                mCurrentPercentageStart += progressPartitionList[mCurrentProgressPos - 1].percentage;
            }
        }

        public long CurrentPercentage {
            get
            {
                // Indeterminate partitions show only the sum of earlier shares, with no progress
                // inside the partition.
                if (progressPartitionList[mCurrentProgressPos].isIndeterminate)
                {
                    return mCurrentPercentageStart;
                }

                // Example: with shares 20 and 80, position 1, and 50 of 200 items, this gives 20 +
                // (int)(0.25 * 80) = 40. A TotalCount of zero makes the float division infinite or
                // NaN.
                return mCurrentPercentageStart + (int)((float)ProgressValue/TotalCount * progressPartitionList[mCurrentProgressPos].percentage);
            }
        }

        /// <summary>
        /// In the partition's format, {0} takes ProgressValue, {1} takes TotalCount and {2} takes
        /// currentDir, e.g. "{0}/{1} in {2}".
        /// </summary>
        private string mGetCurrentStatus() {
            return string.Format(
                  progressPartitionList[CurrentProgressPos].progressStrFormat,
                   ProgressValue, TotalCount, currentDir);
        }

        public string CurrentStatus {
            get
            {
                return mGetCurrentStatus();
            }
        }

        public void AddProgressPartition(string messageFormat, int percentage, bool isIndeterminate)
        {
            progressPartitionList.Add(new ProgressPartition(messageFormat, percentage, isIndeterminate));
        }
    }
}
