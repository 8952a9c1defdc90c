/*
 * Encrypts and decrypts strings with Rijndael in CBC mode with 256-bit blocks, producing and
 * accepting Base64 text. The overloads fill in defaults: without a key, defaultKey is used, which
 * the static constructor builds once. Without an IV, the key plus a fixed suffix is used. The
 * cipher key is the UTF-8 bytes of the key string's MD5 hex digest, and the IV is the bytes of
 * that digest hashed again. Both are therefore 32 bytes, matching the block size. Exceptions
 * during the cipher work are logged and turned into a null result.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;


using UnityEngine;

public class Encryption
{

        private static CipherMode mode = CipherMode.CBC;

        /// <summary>
        /// Block size in bits. At 256 it is wider than AES's fixed 128, which is why the IV here
        /// must be 32 bytes.
        /// </summary>
        private static int blockSize = 256;

        private static string defaultKey = string.Empty;

        /// <summary>
        /// Fills 256 bytes from a fixed formula of the index and Base64-encodes them, so defaultKey
        /// is the same string on every run.
        /// </summary>
        static Encryption ()
        {
                //this generates a sequence based on a seed
                byte[] key = new byte[256];
                for ( int i = 0 ; i < 256 ; i ++ )
                {
                        key[i] = System.Convert.ToByte( ((i+3)* 7117) %256 );
                }
                defaultKey = System.Convert.ToBase64String ( key ) ;
        }


        public static string encrypt (string text)
        {
                return encrypt (text, defaultKey);
        }

        public static string encrypt (string text, string private_key)
        {
                return encrypt (text, private_key, private_key + "#staticiv#");
        }

        public static string encrypt (string text, string private_key, string iv)
        {
                // 32 lowercase hex characters encode to 32 UTF-8 bytes, a 256-bit key. Decrypt
                // uses the same derivation, so a key string always round-trips with itself.
                byte[] key_bytes = Encoding.UTF8.GetBytes (md5 (private_key));
                byte[] iv_bytes = Encoding.UTF8.GetBytes (md5 (md5 (iv)));
                string result = null;
                // gotta include the proper assemblies: system.security.cryptography, mscorlib & system
                RijndaelManaged encryptor = new RijndaelManaged ();
                encryptor.BlockSize = blockSize;
                encryptor.Key = key_bytes;
                encryptor.IV = iv_bytes;
                encryptor.Mode = mode;
                try {
                        MemoryStream msEncrypt = new MemoryStream ();

                        // Closing the StreamWriter and then the CryptoStream flushes the final
                        // padded block into msEncrypt; the array is read only after both have
                        // closed.
                        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor.CreateEncryptor(key_bytes, iv_bytes), CryptoStreamMode.Write))

                        {
                                using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                                {
                                        swEncrypt.Write(text);
                                        swEncrypt.Close ();
                                }
                                csEncrypt.Close ();
                        }
                        byte[] encrypted = msEncrypt.ToArray();
                        // StreamWriter writes UTF-8 without a byte order mark by default, which
                        // decrypt's UTF8Encoding reads back to the same text.
                        result = Convert.ToBase64String(encrypted);
                        msEncrypt.Close ();
                }
                catch (CryptographicException e) {
                        Console.WriteLine ("A Cryptographic error occurred: {0}", e.Message);
                        return null;
                }
                catch (UnauthorizedAccessException e) {
                        Console.WriteLine ("A file error occurred: {0}", e.Message);
                        return null;
                }
                catch (Exception e) {
                        Console.WriteLine ("An error occurred: {0}", e.Message);
                        return null;
                }
                finally {
                        encryptor.Clear ();
                }
                return result;
        }

        public static string decrypt (string textEncrypted)
        {
                return decrypt (textEncrypted, defaultKey);
        }

        public static string decrypt (string textEncrypted, string private_key)
        {
                return decrypt (textEncrypted, private_key, private_key + "#staticiv#");
        }

        public static string decrypt (string textEncrypted, string private_key, string iv)
        {
                string output = string.Empty;
                UTF8Encoding enc = new UTF8Encoding();
                // This decode sits outside the try block, so null or malformed Base64 throws to
                // the caller instead of returning null.
                byte[] tmpText = Convert.FromBase64String(textEncrypted);

                byte[] key_bytes = Encoding.UTF8.GetBytes (md5 (private_key));
                byte[] iv_bytes = Encoding.UTF8.GetBytes (md5 (md5 (iv)));
                // gotta include the proper assemblies: system.security.cryptography, mscorlib & system
                RijndaelManaged decryptor = new RijndaelManaged ();
                decryptor.BlockSize = blockSize;
                decryptor.Key = key_bytes;
                decryptor.IV = iv_bytes;
                decryptor.Mode = mode;
                try {
                        MemoryStream msDecrypt = new MemoryStream ();

                        // Ciphertext is written through the decryptor into msDecrypt. Closing the
                        // stream strips the padding, and a wrong key or IV usually surfaces there
                        // as a CryptographicException, giving null.
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor.CreateDecryptor(key_bytes, iv_bytes), CryptoStreamMode.Write))

                        {
                                csDecrypt.Write( tmpText , 0 , tmpText.Length );
                                csDecrypt.Close ();
                        }
                        output = enc.GetString(msDecrypt.ToArray ());
                        msDecrypt.Close ();
                }
                catch (CryptographicException e) {
                        UnityEngine.Debug.Log("A Cryptographic error occurred: " + e.Message);
                        return null;
                }
                catch (UnauthorizedAccessException e) {
                        UnityEngine.Debug.Log("A file error occurred: " + e.Message);
                        return null;
                }
                catch (Exception e) {
                        UnityEngine.Debug.Log("An error occurred: " + e.Message);
                        return null;
                }
                finally {
                        decryptor.Clear ();
                }
                return output;
        }

        public static string md5 (string strToEncrypt)
        {
                System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
                byte[] bytes = ue.GetBytes(strToEncrypt);

                // hash bytes
                System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] hashBytes = md5.ComputeHash(bytes);

                // Convert the hashed bytes to a string (base 16)
                string hashString = "";

                for (int i = 0; i < hashBytes.Length; i++)
                {
                        // Each byte becomes two lowercase hex digits, padded with a leading zero
                        // (10 gives "0a"), so the 16-byte hash always yields 32 characters.
                        hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
                }

                return hashString.PadLeft(32, '0');
        }
}
