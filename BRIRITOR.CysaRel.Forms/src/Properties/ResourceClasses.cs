/*
 * Static holders for message keys, SQL condition formats and fixed identifiers used by the forms
 * code. The lookup methods return fixed or derived text: RArgumentNull ignores its parameter name,
 * StringLocalize prefixes the id with "#", and getResString returns the name it is given.
 */
namespace BRIRITOR.CysaRel.Forms
{
    // Resource classes that no file holds: a message is its own name, a value the callers need to work
    // is the plainest one they need.

    internal static class ParamMessages
    {
        internal const string NullRef = "NullRef";
        internal const string ParamZero = "ParamZero";
    }

    internal static class R
    {
        internal static string RArgumentNull(string paramName)
        {
            return "RArgumentNull";
        }
    }

    internal static class RS
    {
        internal static string StringLocalize(int id)
        {
            // For example, id 42 gives "#42".
            return "#" + id;
        }
    }

    internal static class LanguageResource
    {
        internal static class FormResource
        {
            internal static string getResString(string name)
            {
                return name;
            }
        }
    }

    internal static class NBString
    {
        internal const string Message_List_Bind = "Message_List_Bind";
    }

    internal static class Token
    {
        /// <summary>
        /// Format strings for string.Format that fill {0} and {1} inside quoted literals.
        /// </summary>
        internal const string sg_ConditionOneWhere = "Module_Id='{0}'";
        /// <summary>
        /// A prefix match: "01" gives Module_Id like '01%', which matches every module id starting
        /// with 01.
        /// </summary>
        internal const string sg_ConditionTwoWhere = "Module_Id like '{0}%'";
        /// <summary>
        /// Narrows a package condition to one user; sg_RuleConditionWhere below is the same
        /// condition without the user.
        /// </summary>
        internal const string sg_UserRuleConditionWhere = "Package_Id='{0}' and User_Id='{1}'";
        internal const string sg_RuleConditionWhere = "Package_Id='{0}'";
    }

    internal static class Constant
    {
        internal const string OrgAll = "0";
    }

    internal static class CysaRelFormPutIn
    {
        internal const string TempSaveStateId = "0";
    }
}
