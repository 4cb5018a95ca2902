namespace BRIRITOR.CysaRel.Manage.SoftwareAuth
{
    /// <summary>
    /// 本地证书类型；平台参数 LocalCert_Type 存其名称
    /// </summary>
    public enum LocalCertTypes
    {
        Client,
        Centralized
    }
}
