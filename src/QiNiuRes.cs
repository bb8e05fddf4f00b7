/*
 * Holds a pair of lowercase hash and key strings.
 */
namespace WelroNia
{
    namespace QiNiu
    {
        public class QiNiuRes
        {
            public string hash { get; set; }
            public string key { get; set; }
        }
    }
}
