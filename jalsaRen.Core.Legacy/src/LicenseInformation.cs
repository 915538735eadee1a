/*
 * Keeps license details as XML encrypted with DES in the License.el file under the install folder.
 * SaveToFile serialises the object, encrypts it with the key and IV held in the static fields and
 * writes the result. LoadFromFile reads the whole file, decrypts it into memory and deserialises
 * it. Both methods must use the same key and IV, or loading fails.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace jalsaRen.Core
{
  public class LicenseInformation
{
    public DateTime TrialTimeout = DateTime.MinValue;
    public string RegisteredToName;
    public string RegisteredToCompany;

    public static LicenseInformation GetLicenseInformation()
    {
      // Throws if the file is missing or cannot be decrypted or parsed; nothing here catches these
      // errors.
      return LoadFromFile(ApplicationSettings.InstallPath + @"\License.el");
    }

    private static byte[] IV = 
    {      0x12, 0x34, 0x56, 0x78,
           0x90, 0x5B, 0xCD, 0xEF
    };

    private static byte[] encryptKey = 
    {        1, 2, 3, 4,
          5, 6, 7, 8
    };
    

    public void SaveToFile(string filePath)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(LicenseInformation));
      MemoryStream memStream = new MemoryStream();
      // Serialisation happens in memory first, so only encrypted bytes reach the file.
      serializer.Serialize(memStream, this);

      DESCryptoServiceProvider desCryptoProvider = new DESCryptoServiceProvider();
      byte[] data = memStream.ToArray();

      FileStream fileStream = new FileStream(filePath,
        FileMode.Create,
        FileAccess.Write);

      CryptoStream encStream = new CryptoStream(fileStream,
        desCryptoProvider.CreateEncryptor(encryptKey, IV),
        CryptoStreamMode.Write);

      encStream.Write(data, 0, data.Length);
      // FlushFinalBlock writes the padded last block; without it the file would end early and
      // could not be decrypted.
      encStream.FlushFinalBlock();
      fileStream.Close();
    }

    public static LicenseInformation LoadFromFile(string filePath)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(LicenseInformation));

      FileStream fileStream = new FileStream(filePath,
        FileMode.Open,
        FileAccess.Read,
        FileShare.Read);

      DESCryptoServiceProvider desCryptoProvider = new DESCryptoServiceProvider();
      byte[] data = new byte[fileStream.Length];
      fileStream.Read(data, 0, (int)fileStream.Length);
      fileStream.Close();

      MemoryStream memStream = new MemoryStream();

      CryptoStream encStream = new CryptoStream(memStream,
        desCryptoProvider.CreateDecryptor(encryptKey, IV),
        CryptoStreamMode.Write);

      encStream.Write(data, 0, data.Length);
      encStream.FlushFinalBlock();

      // The decrypted bytes are decoded as UTF-8 (the UTF8 property is reached through
      // ASCIIEncoding) and then parsed as XML.
      StringReader stringReader = new StringReader(ASCIIEncoding.UTF8.GetString(memStream.ToArray()));
      LicenseInformation outInfo = (LicenseInformation)serializer.Deserialize(stringReader);

      return outInfo;
    }
  }
}
