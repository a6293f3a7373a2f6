using System.Collections.Generic;


namespace Cymevio.Scripting.Extensions
{
    /// <summary>
    /// Describes a token; either a method with parameters or a property to evaluate
    /// </summary>
    public class ExpressionToken
    {
        /// <summary>
        /// Gets or sets the args variables.
        /// </summary>
        /// <value>
        /// The args variables.
        /// </value>
        public Dictionary<string, object> ArgsVariables { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// Any text after the first "(" is dropped; "Sum(1,2)" gives the method name "Sum". With no
        /// "(" the token becomes a property. ClassName and ArgsVariables are not filled here.
        /// </summary>
        public ExpressionToken(string member)
        {
            var arr = member.Split('(');
            if (arr.Length > 1)
            {
                MemberName = arr[0];
                MemberType = MemberType.Method;
            }
            else
            {
                MemberName = arr[0];
                MemberType = MemberType.Property;
            }
        }


        /// <summary>The member type</summary>
        public MemberType MemberType;

        /// <summary>The class name qualifier</summary>
        public string ClassName = "";

        /// <summary>The method or property name</summary>
        public string MemberName = "";
    }
}
