/*
 * Registers, for each added bean, every public method marked ShellMethod as a command bound to
 * that bean. Beans are scanned in the order they were added.
 */
using MethodFilter = Mmo.ReflectionUtils.MethodFilter;
using MethodCallback = Mmo.ReflectionUtils.MethodCallback;
using System.Reflection;
using System.Collections.Generic;
using Mmo;

namespace Mmo.Shell
{
    public class StandardMethodTargetRegistrar : IMethodTargetRegistrar
    {
        private IList<object> commandBeans = new List<object>();

        public void AddCommandBean(object commandBean)
        {
            this.commandBeans.Add(commandBean);
        }

        public void Register(ConfigurableCommandRegistry registry)
        {
            foreach (object bean in this.commandBeans)
            {
                ReflectionUtils.DoWithMethods(bean.GetType(), new MethodCallback((MethodInfo method) => {
                    string name = ReflectionUtils.GetCustomAttribute<ShellMethod>(method).Key;
                    // A missing Key falls back to the method name. Two overloads without keys
                    // therefore collide, and the registry throws on the second, which stops the
                    // rest of the scan.
                    if (string.IsNullOrEmpty(name))
                    {
                        name = method.Name;
                    }
                    MethodTarget target = new MethodTarget(method, bean);
                    registry.Register(name, target);
                }), new MethodFilter((MethodInfo method) => {
					return ReflectionUtils.GetCustomAttribute<ShellMethod>(method) != null;
                }));
            }
        }
    }
}
