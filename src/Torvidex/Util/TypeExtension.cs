/*
 * Type test that also accepts the type itself, which IsSubclassOf alone does not; interfaces a
 * type implements do not count, e.g.
 * typeof(BatchVerUpInstruction4Stella).IsSameOrSub(typeof(ProcessInstruction)) is true.
 */
using System;

namespace Torvidex.Util
{
    public static class TypeExtension
    {
        /// <summary>
        /// ターゲットのTypeが、指定のTypeに等しいか、そのサブクラスかを判定する
        /// </summary>
        /// <param name="target">ターゲット</param>
        /// <param name="comparison">比較対象</param>
        /// <returns>ターゲットのTypeが、指定のTypeに等しいか、そのサブクラスかどうか</returns>
        public static bool IsSameOrSub(this Type target, Type comparison)
        {
            return (target == comparison || target.IsSubclassOf(comparison));
        }
    }
}
