namespace LorleVik.CS
{
    /// <summary>
    /// Values are implicit, Play = 0 through Slow = 8 in declaration order, so inserting or
    /// reordering members changes the number behind every later command wherever it is cast or
    /// stored.
    /// </summary>
    public enum PlayCon
    {
        /// <summary>
        /// 播放
        /// </summary>
        Play,
        /// <summary>
        /// 暂停
        /// </summary>
        Pause,
        /// <summary>
        /// 停止
        /// </summary>
        Stop,
        /// <summary>
        /// 按时间定位
        /// </summary>
        SeekByTime,
        /// <summary>
        /// 按比例定位
        /// </summary>
        SeekByBit,
        /// <summary>
        /// 单帧播放
        /// </summary>
        StepPlay,
        /// <summary>
        /// 结束单帧播放
        /// </summary>
        StepStop,
        /// <summary>
        /// 快放
        /// </summary>
        Fast,
        /// <summary>
        /// 慢放
        /// </summary>
        Slow
    }
}
