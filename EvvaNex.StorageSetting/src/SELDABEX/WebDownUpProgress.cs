/*
 * Tracks the progress of one upload or download. The caller sets Size, adds transferred byte
 * counts through AddDidSize, and reads Percent, Speed and SpeedString. Stop raises a ForceStop
 * flag that callers can poll. Elapsed-time properties count from construction or the last Size
 * assignment, while speed uses a separate stopwatch started by Start or by the first AddDidSize
 * call.
 */
using System;

namespace SELDABEX
{
    /// <summary>
    /// 用于记录下载上传进度的类
    /// </summary>
    public class WebDownUpProgress
    {
        private string _Err;
        /// <summary>
        /// 错误消息
        /// </summary>
        public string Err
        {
            get { return _Err; }
            set
            {
                _Err = value;
            }
        }

        private long _Size = 0;
        /// <summary>
        /// 需要上传下载的文件大小
        /// </summary>
        public long Size
        {
            get { return _Size; }
            set
            {
                _Size = value;
                // Setting Size restarts the clock that TotalSeconds and TotalMilliseconds read, so
                // it should be set when the transfer begins.
                _StartTime = DateTime.Now;
            }
        }


        public int TotalSeconds
        {
            get
            {
                TimeSpan _ts = DateTime.Now - _StartTime;
                return (int)_ts.TotalSeconds;
            }
        }

        public int TotalMilliseconds
        {
            get
            {
                TimeSpan _ts = DateTime.Now - _StartTime;
                return (int)_ts.TotalMilliseconds;
            }
        }

        private bool _IsLost;
        /// <summary>
        /// 文件是否丢失
        /// </summary>
        public bool IsLost
        {
            get { return _IsLost; }
            set
            {
                _IsLost = value;
            }
        }

        private bool _IsSuccess;
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccess
        {
            get { return _IsSuccess; }
            set
            {
                _IsSuccess = value;
            }
        }



        private long _DidSize;
        /// <summary>
        /// 已经上传或下载的大小
        /// </summary>
        public long DidSize
        {
            get { return _DidSize; }
            set
            {
                _DidSize = value;
            }
        }

        /// <summary>
        /// Speed is the average since the stopwatch started, not since the last call: 2,000,000
        /// bytes after 500 ms gives 2,000,000 × 1000 / 500 = 4,000,000 per second.
        /// </summary>
        public void AddDidSize(long value)
        {

            _DidSize = _DidSize + value;
            // If Start was not called, the first call only starts the stopwatch and leaves Speed
            // unchanged; its bytes still count in later averages.
            if (!_SpeedCount.IsRunning)
            {
                _SpeedCount.Start();
                return;
            }
            long _milliseconds = _SpeedCount.ElapsedMilliseconds;
            // Clamping to 1 ms avoids dividing by zero when two calls land within the same
            // millisecond.
            if (_milliseconds < 1) _milliseconds = 1;
            _Speed = (int)(_DidSize * 1000 / _milliseconds);
        }

        private DateTime _StartTime = DateTime.Now;
        /// <summary>
        /// 完成比例
        /// </summary>
        public float Percent
        {
            get
            {
                if (_DidSize == 0) return 0;
                // Long integer division truncates before conversion to float, so 350 of 1000 gives
                // 35. If Size is 0 and DidSize is nonzero, this throws DivideByZeroException.
                return ((_DidSize * 100) / _Size);
            }
        }

        private int _Speed;
        /// <summary>
        /// 速度
        /// </summary>
        public int Speed
        {
            get { return _Speed; }
        }

        System.Diagnostics.Stopwatch _SpeedCount = new System.Diagnostics.Stopwatch();

        public string SpeedString
        {
            get
            {
                string _str = "";
                int _speed;
                // The comparisons are strict and truncating, so 1024 gives "1024/s", 2048 gives
                // "2KB", and 1,500,000 gives "1MB". Only the plain value carries "/s".
                if (_Speed > (1024 * 1024))
                {
                    _speed = _Speed / 1024 / 1024;
                    _str = _speed.ToString() + "MB";
                }
                else if (_Speed > (1024))
                {
                    _speed = _Speed / 1024;
                    _str = _speed.ToString() + "KB";
                }
                else
                    _str = _Speed.ToString() + "/s";
                return _str;
            }
        }

        private bool _ForceStop;
        /// <summary>
        /// 是否要求结束
        /// </summary>
        public bool ForceStop
        {
            get { return _ForceStop; }
        }

        public void Start()
        {
            _SpeedCount.Start();
        }

        public void Stop()
        {
            // Only Stop sets ForceStop, and nothing clears it. Pausing the stopwatch keeps elapsed
            // time fixed, though a later AddDidSize call would restart it.
            _ForceStop = true;
            _SpeedCount.Stop();
        }
    }
}
