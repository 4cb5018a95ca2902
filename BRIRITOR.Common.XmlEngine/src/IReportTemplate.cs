/*
 * Describes a report template by its text encoding, encoding name, main table name and version
 * number.
 */
namespace BRIRITOR.Common.XmlEngine
{
    using System.Text;

    public interface IReportTemplate
    {
        Encoding Encoding { get; }

        string EncodingName { get; set; }

        string MainTableName { get; set; }

        string VersionNo { get; set; }
    }
}
