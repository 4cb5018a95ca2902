namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 下载时随文件传递的配置(有它时文件原样保存,不解压)
    /// </summary>
    public abstract class MDownloadAbstract
    {
    }
}
