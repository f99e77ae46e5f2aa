/*
 * Gives each deriving type one shared instance, which Instance creates with new T() on the first
 * read and returns again on every later read.
 */
namespace TalleRix.Base
{
    /// <summary>
    /// 泛型单件类
    /// </summary>
    public abstract class ClassBase<T> where T:new()
    {
        private static T instance;

        //为了防止其它类直接生成 ClassBase这个类只能通过继承的方式使用
        protected ClassBase()
        {
        }

        /// <summary>
        /// 类的实例
        /// </summary>
        public static T Instance
        {
            get
            {
                if (null == instance)
                {
                    // The new() constraint allows this call; T is the deriving class itself, as in
                    // DebugHelper : ClassBase<DebugHelper>.
                    instance = new T();
                }

                return instance;
            }
        }
    }
}
