/*
 * Names two template kinds, with RJEasyTempalate as the zero default.
 */
namespace BRIRITOR.Common.XmlEngine.Model
{
    public enum TemplateTypes
    {
        RalnevexObject = 1,
        RJEasyTempalate = 0
    }
}
