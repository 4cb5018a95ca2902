/*
 * Declares a callback that returns an integer count for the given SQL text.
 */
namespace BRIRITOR.Common.XmlEngine
{
    public delegate int RecordCountHandle(string sqlText);
}
