/*
 * Collects certificates from the current user's personal ("My") store whose issuer contains a
 * filter text, and copies each into an MCertInfo. GetCertList opens the store, walks every
 * certificate, and hands each match to ReadCertItem. ReadCertItem copies the certificate fields,
 * takes the CN value out of the subject and issuer strings through GetFieldValue, and hex-encodes
 * the raw data of the extension whose friendly name equals a resource string. Instance creates the
 * object on first access and returns that same object afterwards.
 */
namespace BRIRITOR.NetLibrary.Cert {
  using System.Collections.Generic;

  /// <summary>
  /// 证书管理类.
  /// </summary>
  public class CertManage {
    /// <summary>
    /// 实例.
    /// </summary>
    private static CertManage s_Instance;

    /// <summary>
    /// 初始化CertManage类的新实例.
    /// </summary>
    private CertManage() {
    }

    /// <summary>
    /// 获取类实例.
    /// </summary>
    public static CertManage Instance {
      get {
        // The object is created on the first read; every later read returns the same object.
        if (s_Instance == null) {
          s_Instance = new CertManage();
        }

        return s_Instance;
      }
    }

    /// <summary>
    /// 从CN中获取对应域的值.
    /// </summary>
    /// <param name="oldString">旧字符.</param>
    /// <param name="fieldName">域名.</param>
    /// <returns>获取到的域值.</returns>
    private string GetFieldValue(string oldString, string fieldName) {
      // Splits on commas only. For example, "CN=Test, O=Org" gives "CN=Test" and " O=Org". The
      // name is trimmed and then compared case-sensitively, so "O" yields "Org". A part holding
      // more than one '=' splits into three or more items and is skipped.
      string[] strParts = oldString.Split(new char[] { ',' });
      foreach (string part in strParts) {
        string[] items = part.Split(new char[] { '=' });
        if (items.Length == 2 && items[0].Trim().Equals(fieldName)) {
          return items[1];
        }
      }

      // Returned when no part carries the requested name.
      return string.Empty;
    }

    /// <summary>
    /// 读取证书信息项.
    /// </summary>
    /// <param name="x509">X509证书对象.</param>
    /// <returns>证书信息.</returns>
    private MCertInfo ReadCertItem(System.Security.Cryptography.X509Certificates.X509Certificate2 x509) {
      MCertInfo item = new MCertInfo();
      item.SerialNumber = x509.SerialNumber;
      item.Subject = x509.Subject;
      item.NotBefore = x509.NotBefore;
      item.NotAfter = x509.NotAfter;
      item.Issuer = x509.Issuer;
      item.PrivateKey = x509.PrivateKey;
      item.PublicKey = x509.PublicKey;
      item.SignatureAlgorithm = x509.SignatureAlgorithm;
      item.SubjectCN = this.GetFieldValue(item.Subject, "CN");
      item.IssuerCN = this.GetFieldValue(item.Issuer, "CN");

      var enumerator = x509.Extensions.GetEnumerator();
      while (enumerator.MoveNext()) {
        var ext = enumerator.Current;
        // When several extensions match, the last one wins. When none match, SubjectBackup stays
        // null.
        if (ext.Oid.FriendlyName == Properties.Resources.H002) {
          string subjectBackup = string.Empty;
          for (int i = 0; i < ext.RawData.Length; i++) {
            // Each byte becomes lowercase hex, and a single-digit result is padded. For example,
            // 0x0A gives "a" and then "0a", and 0xFF gives "ff". Every byte therefore adds exactly
            // two characters.
            string subString = string.Format("{0:x0}", ext.RawData[i]);
            if (subString.Length == 1) {
              subString = "0" + subString;
            }

            subjectBackup += subString;
          }

          item.SubjectBackup = subjectBackup;
        }
      }

      return item;
    }

    /// <summary>
    /// 获取证书列表.
    /// </summary>
    /// <param name="issuerFileter">证书过滤字.</param>
    /// <returns>证书列表.</returns>
    public List<MCertInfo> GetCertList(string issuerFileter) {
      List<MCertInfo> certList = new List<MCertInfo>();
      System.Security.Cryptography.X509Certificates.X509Store store
        = new System.Security.Cryptography.X509Certificates.X509Store(
        System.Security.Cryptography.X509Certificates.StoreName.My,
        System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
      // OpenExistingOnly makes Open throw if the store does not exist, instead of creating it.
      store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.OpenExistingOnly);

      var enumerator = store.Certificates.GetEnumerator();
      while (enumerator.MoveNext()) {
        var x = enumerator.Current;
        // An empty filter keeps every certificate. Otherwise this is a case-sensitive substring
        // search on the full issuer string. A null filter makes IndexOf throw.
        if (issuerFileter == string.Empty || x.Issuer.IndexOf(issuerFileter) >= 0) {
          MCertInfo item = this.ReadCertItem(x);
          certList.Add(item);
        }
      }

      store.Close();
      return certList;
    }
  }
}
