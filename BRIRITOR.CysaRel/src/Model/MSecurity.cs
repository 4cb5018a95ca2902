namespace BRIRITOR.CysaRel.Model
{
    /// <summary>
    /// 安全信息(加密狗)
    /// </summary>
    public class MSecurity
    {
        /// <summary>
        /// RC4密钥
        /// </summary>
        public string Rc4Password { get; set; }
    }
}
