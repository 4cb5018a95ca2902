/*
 * Declares a callback that takes a condition string and returns a boolean.
 */
namespace BRIRITOR.Common.XmlEngine
{
    public delegate bool BeforeUpdateDataHandle(string condition);
}
