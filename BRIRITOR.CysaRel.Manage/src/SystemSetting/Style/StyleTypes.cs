namespace BRIRITOR.CysaRel.Manage.SystemSetting.Style
{
    /// <summary>
    /// 设置默认主题
    /// </summary>
    internal delegate void SetDefaultStyleEventHandle(object sender, MSubject mySubject);
}
