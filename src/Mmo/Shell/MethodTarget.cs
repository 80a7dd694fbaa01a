using System.Reflection;

namespace Mmo.Shell
{
    /// Method and the object it is invoked on when a shell command is executed.
    public class MethodTarget {
		private MethodInfo _method;
		private object _bean;


        /// <summary>
        /// Bean is null for static methods, since Invoke ignores the target for them.
        /// </summary>
        public static MethodTarget Of(MethodInfo method, object bean)
        {
            return new MethodTarget(method, bean);
        }

        public MethodInfo Method
        {
            set { _method = value; }
            get { return _method; }
        }

        public object Bean
        {
            set { _bean = value; }
            get { return _bean; }
        }

		public MethodTarget(MethodInfo method, object bean) {
			_method = method;
			_bean = bean;
		}
	}
}
