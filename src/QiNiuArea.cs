/*
 * Pairs a Qiniu ZoneID value with a string Key.
 */
using Qiniu.Common;

namespace WelroNia
{
    namespace QiNiu
    {
        public class QiNiuArea
        {
            public ZoneID Value { get; set; }

            public string Key { get; set; }
        }
    }
}
