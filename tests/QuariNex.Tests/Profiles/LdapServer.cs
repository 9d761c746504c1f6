using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace QuariNex.Tests.Profiles
{
    /// <summary>
    /// A directory for the ADS paths: Debian's OpenLDAP server (package slapd) on 127.0.0.1:3899 with a users and a
    /// groups container. The directory classes "user" and "group" are declared as auxiliary classes.
    /// </summary>
    public sealed class LdapServer : IDisposable
    {
        public const string Root = "LDAP://127.0.0.1:3899/";
        /// <summary>
        /// Declares user and group as auxiliary classes so the seeded entries can carry them next
        /// to their structural classes.
        /// </summary>
        private const string Schema = "objectclass ( 1.3.6.1.4.1.32473.1.1 NAME 'user' SUP top AUXILIARY )\nobjectclass ( 1.3.6.1.4.1.32473.1.2 NAME 'group' SUP top AUXILIARY )\n";
        /// <summary>
        /// One planner user under Users and one Planners group under Groups that lists the planner
        /// as member, both below the dc=quarinex,dc=example root.
        /// </summary>
        private const string Data = @"dn: dc=quarinex,dc=example
objectClass: dcObject
objectClass: organization
o: QuariNex
dc: quarinex

dn: ou=Users,dc=quarinex,dc=example
objectClass: organizationalUnit
ou: Users

dn: uid=planner,ou=Users,dc=quarinex,dc=example
objectClass: inetOrgPerson
objectClass: user
uid: planner
cn: Planner
sn: Planner

dn: ou=Groups,dc=quarinex,dc=example
objectClass: organizationalUnit
ou: Groups

dn: cn=Planners,ou=Groups,dc=quarinex,dc=example
objectClass: groupOfNames
objectClass: group
cn: Planners
member: uid=planner,ou=Users,dc=quarinex,dc=example
";
        /// <summary>
        /// A new directory for each instance, so runs don't share a database or config.
        /// </summary>
        private readonly string _directory = Path.Combine(Path.GetTempPath(), "quarinex-ldap-" + Guid.NewGuid().ToString("N"));
        private readonly Process _slapd;

        public LdapServer()
        {
            // Fails at once with the install hint when the slapd binary is absent.
            if (!File.Exists("/usr/sbin/slapd"))
                throw new InvalidOperationException("The ADS path tests need Debian's slapd: apt-get install -y slapd");
            Directory.CreateDirectory(Path.Combine(_directory, "db"));
            File.WriteAllText(Path.Combine(_directory, "ad.schema"), Schema);
            File.WriteAllText(Path.Combine(_directory, "data.ldif"), Data);
            string config = Path.Combine(_directory, "slapd.conf");
            // The config loads the standard schemas plus ad.schema and the mdb backend on the db
            // directory, and grants read access to everyone, so searches need no bind.
            File.WriteAllText(config, string.Join("\n",
                "include /etc/ldap/schema/core.schema", "include /etc/ldap/schema/cosine.schema", "include /etc/ldap/schema/inetorgperson.schema",
                "include " + Path.Combine(_directory, "ad.schema"), "modulepath /usr/lib/ldap", "moduleload back_mdb",
                "database mdb", "suffix \"dc=quarinex,dc=example\"", "directory " + Path.Combine(_directory, "db"), "access to * by * read", ""));
            // slapadd has to finish writing the database before slapd opens it, hence WaitForExit.
            Run("/usr/sbin/slapadd", "-f " + config + " -l " + Path.Combine(_directory, "data.ldif")).WaitForExit();
            // -d 0 keeps slapd in the foreground, so the started process is the server itself and
            // Kill in Dispose stops it.
            _slapd = Run("/usr/sbin/slapd", "-f " + config + " -h ldap://127.0.0.1:3899/ -d 0");
            // Up to 50 tries 100 ms apart, about five seconds, before giving up.
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    // A successful connect means slapd is listening; the client is closed right
                    // away.
                    using (new TcpClient("127.0.0.1", 3899))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("slapd did not start (apt-get install slapd)");
        }

        private static Process Run(string file, string arguments)
        {
            return Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false });
        }

        public void Dispose()
        {
            _slapd.Kill();
            _slapd.WaitForExit();
            Directory.Delete(_directory, true);
        }
    }
}
