using System;
using System.Text;
using System.Security.Cryptography;


namespace YouTubeDownloader
{
    /// <summary>
    /// Triple DES wrapper. EncKey must hold a valid key before Encrypt or Decrypt is called,
    /// because both assign it to the provider.
    /// </summary>
    class cEncryptDecrypt
    {
        private byte[] m_EncKey;
        #region "Property"
        internal byte[] EncKey
        {
            get { return m_EncKey; }
            set { m_EncKey = value; }
        }
        #endregion

        /// <summary>
        /// Returns Base64 of the encrypted UTF-8 bytes. PKCS7 pads to whole 8-byte blocks, so 5
        /// input bytes become 8 cipher bytes before encoding.
        /// </summary>
        internal string Encrypt(string sInputText)
        {
            string EncrptResult = string.Empty;
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            try
            {
                tdes.Key = EncKey;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;
                byte[] plainDataByte = System.Text.Encoding.UTF8.GetBytes(sInputText);
                EncrptResult = Convert.ToBase64String(tdes.CreateEncryptor().TransformFinalBlock(plainDataByte, 0, plainDataByte.Length));
            }
            finally
            {
                // Clear drops the key material even when an exception propagates.
                tdes.Clear();
            }
            return EncrptResult;
        }
        /// <summary>
        /// Needs the same key, mode and padding as Encrypt. Non-Base64 input or bad padding throws
        /// to the caller.
        /// </summary>
        internal string Decrypt(string sInputText)
        {
            string DecrptResult = string.Empty;
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            try
            {
                byte[] DataByte = null;
                tdes.Key = EncKey;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;
                byte[] plainDataByte = Convert.FromBase64String(sInputText);
                DataByte = tdes.CreateDecryptor().TransformFinalBlock(plainDataByte, 0, plainDataByte.Length);
                DecrptResult = System.Text.Encoding.UTF8.GetString(DataByte);
            }
            finally
            {
                tdes.Clear();
            }
            return DecrptResult;
        }
    }
}
