/*
 * Generates a fresh 1024-bit RSA key pair with BouncyCastle and writes both keys as PEM text. It
 * then checks that the project's RSA helper round-trips a string with non-ASCII characters both
 * ways: public-key encryption opened by the private key, and private-key encryption opened by the
 * public key.
 */
using System.IO;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Xunit;

public class RsaTests {
    static string Pem(object key) {
        var w = new StringWriter();
        new PemWriter(w).WriteObject(key);
        return w.ToString();
    }

    [Fact]
    public void EncryptionOpensWithTheOtherKeyAndKeepsUtf8Text() {
        var gen = new RsaKeyPairGenerator();
        gen.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
        var pair = gen.GenerateKeyPair();
        string pub = Pem(pair.Public), priv = Pem(pair);
        const string text = "激活 card-42";
        Assert.Equal(text, PritaDex.RSA.DecryptedWithPrivatePem(PritaDex.RSA.EncryptedBase64WithPublicPem(text, pub), priv));
        Assert.Equal(text, PritaDex.RSA.DecryptedWithPublicPem(PritaDex.RSA.EncryptedBase64WithPrivatePem(text, priv), pub));
    }
}
