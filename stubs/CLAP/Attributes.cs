// Stand-in for the CLAP command-line parser, which NuGet does not serve here: only the
// attributes and members that Xompare uses, written from their callers.
using System;

namespace CLAP
{
    /// <summary>
    /// Marks the method run when no arguments are given; it gets the help text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class EmptyAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the method run for -help, -h, -? or /?; it gets the help text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class HelpAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a static method as a verb, named by its method name or one of its aliases.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class VerbAttribute : Attribute
    {
        /// <summary>
        /// Comma-separated other names of the verb.
        /// </summary>
        public string Aliases { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Describes a verb's parameter, named by its parameter name or one of its aliases.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ParameterAttribute : Attribute
    {
        /// <summary>
        /// Comma-separated other names of the parameter.
        /// </summary>
        public string Aliases { get; set; }
        public string Description { get; set; }
    }
}
