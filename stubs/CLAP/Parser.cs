// Stand-in for the CLAP command-line parser, which NuGet does not serve here: it runs the verbs
// of a class's static methods by reflection, as Xompare's start calls it.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace CLAP
{
    public static class Parser
    {
        private static readonly string[] s_helpSwitches = { "-help", "-h", "-?", "/?" };

        /// <summary>
        /// Runs the verb that the first argument names with the parameters given as -name=value or
        /// -name:value (also with '/'); parameters not given keep their default values. No
        /// arguments run the [Empty] method and a help switch the [Help] method, each with the help
        /// text. An unknown verb or parameter throws an ArgumentException that names it.
        /// </summary>
        public static void Run<T>(string[] args)
        {
            MethodInfo[] methods = typeof(T).GetMethods(BindingFlags.Public | BindingFlags.Static);
            args = args ?? new string[0];

            if (args.Length == 0 || s_helpSwitches.Contains(args[0], StringComparer.OrdinalIgnoreCase))
            {
                Type handlerAttribute = args.Length == 0 ? typeof(EmptyAttribute) : typeof(HelpAttribute);
                MethodInfo handler = methods.FirstOrDefault(method => method.IsDefined(handlerAttribute, false));
                if (handler != null)
                    Invoke(handler, new object[] { GetHelpText(methods) });
                return;
            }

            MethodInfo verb = methods.FirstOrDefault(method => method.IsDefined(typeof(VerbAttribute), false) &&
                Names(method.Name, method.GetCustomAttribute<VerbAttribute>().Aliases).Contains(args[0], StringComparer.OrdinalIgnoreCase));
            if (verb == null)
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unknown verb '{0}'.", args[0]));

            ParameterInfo[] parameters = verb.GetParameters();
            object[] values = parameters.Select(parameter => parameter.HasDefaultValue ? parameter.DefaultValue :
                (parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null)).ToArray();
            foreach (string argument in args.Skip(1))
            {
                int separator = argument.IndexOfAny(new[] { '=', ':' });
                string name = (separator < 0 ? argument : argument.Substring(0, separator)).TrimStart('-', '/');
                int index = Array.FindIndex(parameters, parameter => Names(parameter.Name, Aliases(parameter)).Contains(name, StringComparer.OrdinalIgnoreCase));
                if (index < 0 || !(argument.StartsWith("-", StringComparison.Ordinal) || argument.StartsWith("/", StringComparison.Ordinal)))
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unknown parameter '{0}' of verb '{1}'.", argument, args[0]));
                // A parameter given without a value is set to null here, which reflection passes
                // on as the type's default, so a bool switch such as -flag comes out false; CLAP
                // sets such a switch to true.
                values[index] = separator < 0 ? null : Convert.ChangeType(argument.Substring(separator + 1), parameters[index].ParameterType, CultureInfo.InvariantCulture);
            }
            Invoke(verb, values);
        }

        private static void Invoke(MethodInfo method, object[] values)
        {
            try
            {
                method.Invoke(null, values);
            }
            catch (TargetInvocationException ex)
            {
                // The verb's own exception is passed on, not reflection's wrapper.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        private static string GetHelpText(MethodInfo[] methods)
        {
            var help = new StringBuilder();
            foreach (MethodInfo method in methods.Where(candidate => candidate.IsDefined(typeof(VerbAttribute), false)))
            {
                VerbAttribute verb = method.GetCustomAttribute<VerbAttribute>();
                help.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1}", string.Join("|", Names(method.Name, verb.Aliases)), verb.Description);
                help.AppendLine();
                foreach (ParameterInfo parameter in method.GetParameters())
                {
                    ParameterAttribute attribute = parameter.GetCustomAttribute<ParameterAttribute>();
                    help.AppendFormat(CultureInfo.InvariantCulture, "    -{0}: {1}", string.Join("|-", Names(parameter.Name, Aliases(parameter))),
                        attribute == null ? string.Empty : attribute.Description);
                    help.AppendLine();
                }
            }
            return help.ToString();
        }

        private static string Aliases(ParameterInfo parameter)
        {
            ParameterAttribute attribute = parameter.GetCustomAttribute<ParameterAttribute>();
            return attribute == null ? null : attribute.Aliases;
        }

        private static string[] Names(string name, string aliases)
        {
            return new[] { name }.Concat((aliases ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(alias => alias.Trim())).ToArray();
        }
    }
}
