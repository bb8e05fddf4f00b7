/*
 * Carries a DateTime PreTime and an int CanUseNum, both settable.
 */
using System;

namespace WelroNia
{
    /// <summary>
    /// 使用日志类
    /// </summary>
    public class UseLog
    {
        public DateTime PreTime { get; set; }
        public int CanUseNum { get; set; }
    }
}
