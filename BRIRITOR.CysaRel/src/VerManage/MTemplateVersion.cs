/*
 * Data holder for one template version: identity, minimum required version, creation, effective
 * and expiry times, batch, enabled flag and content bytes, on top of the base template fields.
 */
using System;

namespace BRIRITOR.CysaRel.VerManage
{
    /// <summary>
    /// 模板版本
    /// </summary>
    public class MTemplateVersion : MTemplateBase
    {
        public string TemplateId { get; set; }
        public string TemplateVersion { get; set; }
        public Version RelyLeastVersion { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime EffectOfTime { get; set; }
        public DateTime FailureTime { get; set; }
        public string BatchId { get; set; }
        public bool IsEnable { get; set; }
        public byte[] Body { get; set; }
    }
}
