namespace BRIRITOR.NetLibrary.Cert {
  using System;

  /// <summary>
  /// 证书基本信息模型.
  /// </summary>
  public sealed class MCertInfo {
    /// <summary>
    /// serialNumber值.
    /// </summary>
    private string m_SerialNumber;

    /// <summary>
    /// subject.
    /// </summary>
    private string m_Subject;

    /// <summary>
    /// issuer.
    /// </summary>
    private string m_Issuer;

    /// <summary>
    /// notBefore.
    /// </summary>
    private DateTime m_NotBefore;

    /// <summary>
    /// notAfter.
    /// </summary>
    private DateTime m_NotAfter;

    /// <summary>
    /// subjectBackup.
    /// </summary>
    private string m_SubjectBackup;

    /// <summary>
    /// subject CN.
    /// </summary>
    private string m_SubjectCN;

    /// <summary>
    /// issuer CN.
    /// </summary>
    private string m_IssuerCN;

    /// <summary>
    /// token.
    /// </summary>
    private string m_Token;

    /// <summary>
    /// DN.
    /// </summary>
    private string m_DN;

    /// <summary>
    /// privateKey.
    /// </summary>
    private System.Security.Cryptography.AsymmetricAlgorithm privateKey;

    /// <summary>
    /// signatureAlgorithm.
    /// </summary>
    private System.Security.Cryptography.Oid signatureAlgorithm;

    /// <summary>
    /// publicKey.
    /// </summary>
    private System.Security.Cryptography.X509Certificates.PublicKey publicKey;

    /// <summary>
    /// 获取或设定颁发者CN.
    /// </summary>
    public string IssuerCN {
      // Empty when the issuer has no CN entry. It follows GetFieldValue's parsing rules.
      get { return this.m_IssuerCN; }
      set { this.m_IssuerCN = value; }
    }

    /// <summary>
    /// 获取或设定主题CN.
    /// </summary>
    public string SubjectCN {
      get { return this.m_SubjectCN; }
      set { this.m_SubjectCN = value; }
    }

    /// <summary>
    /// 获取或设定用户主体档.
    /// </summary>
    public string SubjectBackup {
      // The matching extension's bytes in lowercase hex, two digits per byte. Null when the
      // certificate has no such extension.
      get { return this.m_SubjectBackup; }
      set { this.m_SubjectBackup = value; }
    }

    /// <summary>
    /// 获取或设定有效日期至.
    /// </summary>
    public DateTime NotAfter {
      // NotAfter and NotBefore are copied from X509Certificate2, which reports them in local time.
      get { return this.m_NotAfter; }
      set { this.m_NotAfter = value; }
    }

    /// <summary>
    /// 获取或设定有效日期始.
    /// </summary>
    public DateTime NotBefore {
      get { return this.m_NotBefore; }
      set { this.m_NotBefore = value; }
    }

    /// <summary>
    /// 获取或设定颁发者.
    /// </summary>
    public string Issuer {
      get { return this.m_Issuer; }
      set { this.m_Issuer = value; }
    }

    /// <summary>
    /// 获取或设定用户主体.
    /// </summary>
    public string Subject {
      get { return this.m_Subject; }
      set { this.m_Subject = value; }
    }

    /// <summary>
    /// 获取或设定序列号,十六进制显示.
    /// </summary>
    public string SerialNumber {
      // Copied from X509Certificate2.SerialNumber, which returns uppercase hex.
      get { return this.m_SerialNumber; }
      set { this.m_SerialNumber = value; }
    }

    /// <summary>
    /// 获取或设定DN.
    /// </summary>
    public string DN {
      // DN and Token are never set by CertManage, so they stay null unless a caller sets them.
      get { return this.m_DN; }
      set { this.m_DN = value; }
    }

    /// <summary>
    /// 获取或设定Token.
    /// </summary>
    public string Token {
      get { return this.m_Token; }
      set { this.m_Token = value; }
    }

    /// <summary>
    /// 获取或设定密次方法.
    /// </summary>
    public System.Security.Cryptography.AsymmetricAlgorithm PrivateKey {
      // Null when the certificate has no private key.
      get { return this.privateKey; }
      set { this.privateKey = value; }
    }

    /// <summary>
    /// 获取或设定签名方法.
    /// </summary>
    public System.Security.Cryptography.Oid SignatureAlgorithm {
      get { return this.signatureAlgorithm; }
      // Only code in this assembly can set this. ReadCertItem copies it from the certificate's
      // signature algorithm.
      internal set { this.signatureAlgorithm = value; }
    }

    /// <summary>
    /// 获取或设定公钥算法.
    /// </summary>
    public System.Security.Cryptography.X509Certificates.PublicKey PublicKey {
      get { return this.publicKey; }
      set { this.publicKey = value; }
    }
  }
}
