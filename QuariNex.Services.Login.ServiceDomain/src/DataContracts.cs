/*
 * Defines the WCF data contracts that the login service exchanges: request and response messages
 * for login, configuration, user lookup and test calls. LoginRequest turns a plain password into a
 * hex SHA-256 string when it is assigned, so only the hash is serialized.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace QuariNex.Services.Login.ServiceDomain
{
    [DataContract]
    public class DefaultResponse
    {
    }

    [DataContract]
    public class DefaultRequest
    {
    }

    [DataContract]
    public class LoginRequest
    {
        [DataMember]
        public String Name
        {
            get;
            set;
        }

        [DataMember]
        public String PasswordHash
        {
            get;
            set;
        }

        /// <summary>
        /// The property is write-only and has no DataMember attribute, so the plain text is never
        /// serialized. Assigning it fills PasswordHash, and assigning null clears it.
        /// </summary>
        public String Password
        {
            set
            {
                Byte[] hash;
                Byte[] source;
                SHA256 sha256;
                StringBuilder builder;

                if (value == null)
                {
                    PasswordHash = null;
                    return;
                }

                sha256 = new SHA256Managed();
                // The password is encoded as UTF-8 before hashing, so the resulting hash depends
                // on that encoding.
                source = Encoding.UTF8.GetBytes(value);
                hash = sha256.ComputeHash(source);

                // HashSize is 256 bits, so the capacity is 64 characters, which is two hex digits
                // per byte at most.
                builder = new StringBuilder(sha256.HashSize / 4);
                // The plaintext bytes are zeroed once they are hashed, and the hash bytes are
                // zeroed after conversion.
                Array.Clear(source, 0, source.Length);

                foreach (Byte b in hash)
                {
                    // Each byte is written as uppercase hex with no zero padding, so 0x0A gives
                    // "A" and 0xFF gives "FF". The result can be shorter than 64 characters and
                    // must be compared in this same form.
                    builder.Append(b.ToString("X"));
                }

                PasswordHash = builder.ToString();
                Array.Clear(hash, 0, hash.Length);
            }
        }

        [DataMember]
        public String Culture
        {
            get;
            set;
        }

        [DataMember]
        public Boolean KeepAlive
        {
            get;
            set;
        }
    }

    [DataContract]
    public class LoginResponse
    {
        [DataMember]
        public Guid SessionId
        {
            get;
            set;
        }

        [DataMember]
        public Int32 UserId
        {
            get;
            set;
        }

        [DataMember]
        public String Email
        {
            get;
            set;
        }

        [DataMember]
        public String DisplayName
        {
            get;
            set;
        }
    }

    [DataContract]
    public class ConfigureRequest
    {
        /// <summary>
        /// IsRequired makes deserialization fail when any of these three values is absent, rather
        /// than letting it default to zero.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Int32 ClientId
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public Int32 PermissionRoleId
        {
            get;
            set;
        }

        [DataMember(IsRequired = true)]
        public Int32 PermissionClientId
        {
            get;
            set;
        }
    }

    [DataContract]
    public class QueryApplicationServerUserResponse
    {
        [DataMember]
        public String UserPrincipalName
        {
            get;
            set;
        }
    }

    [DataContract]
    public class TestRequest
    {
        [DataMember]
        public String Content
        {
            get;
            set;
        }
    }

    [DataContract]
    public class TestResponse
    {
        [DataMember]
        public String Content
        {
            get;
            set;
        }
    }
}
