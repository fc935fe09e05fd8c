// Stand-in for the javax.crypto classes (Java's cryptography API, reached through IKVM, which is not served here;
// not the real library) that the 001 web app's CustomersController calls for AES/GCM: Cipher, SecretKeySpec and
// GCMParameterSpec, with only the members it calls. The work is handed on to BouncyCastle.Cryptography.
using System;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace javax.crypto
{
    /// <summary>A cipher of the transformation "AES/GCM/NoPadding": doFinal gives the ciphertext followed by its tag
    /// when encrypting, and checks and strips the tag when decrypting.</summary>
    public class Cipher
    {
        public const int ENCRYPT_MODE = 1;
        public const int DECRYPT_MODE = 2;

        private readonly GcmBlockCipher gcm = new GcmBlockCipher(new AesEngine());

        private Cipher()
        {
        }

        public static Cipher getInstance(string transformation)
        {
            if (!string.Equals(transformation, "AES/GCM/NoPadding", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Unsupported transformation: " + transformation);
            }
            return new Cipher();
        }

        public void init(int opmode, spec.SecretKeySpec key, spec.GCMParameterSpec parameters)
        {
            gcm.Init(opmode == ENCRYPT_MODE, new AeadParameters(new KeyParameter(key.getEncoded()), parameters.getTLen(), parameters.getIV()));
        }

        public byte[] doFinal(byte[] input)
        {
            byte[] output = new byte[gcm.GetOutputSize(input.Length)];
            int length = gcm.ProcessBytes(input, 0, input.Length, output, 0);
            length += gcm.DoFinal(output, length);
            if (length != output.Length)
            {
                Array.Resize(ref output, length);
            }
            return output;
        }
    }
}

namespace javax.crypto.spec
{
    public class SecretKeySpec
    {
        private readonly byte[] key;

        public SecretKeySpec(byte[] key, string algorithm)
        {
            this.key = (byte[])key.Clone();
        }

        public byte[] getEncoded()
        {
            return (byte[])key.Clone();
        }
    }

    /// <summary>The tag length in bits and the IV of a GCM cipher.</summary>
    public class GCMParameterSpec
    {
        private readonly int tLen;
        private readonly byte[] iv;

        public GCMParameterSpec(int tLen, byte[] iv)
        {
            this.tLen = tLen;
            this.iv = (byte[])iv.Clone();
        }

        public int getTLen()
        {
            return tLen;
        }

        public byte[] getIV()
        {
            return (byte[])iv.Clone();
        }
    }
}
