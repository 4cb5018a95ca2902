/*
 * Names of the images used for a form's picture and icon.
 */
namespace BRIRITOR.DataBaseTool.Model
{
    enum ImageNames
    {
        FormImage,
        FormIcon
    }
}
