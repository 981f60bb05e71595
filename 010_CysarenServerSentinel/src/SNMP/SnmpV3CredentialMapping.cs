/*
 * Maps SnmpV3Credential onto its table for NHibernate by code, on top of the shared
 * CredentialBaseMapping. Each property is chosen through an expression tree built by hand, with
 * its getter resolved by reflection instead of a lambda. The mapping covers the username, context
 * and the two encrypted passwords, two of which are stored under shortened column names. It also
 * covers the authentication and encryption methods, stored as enum names, and the last-change time
 * kept in UTC.
 */
using System;
using System.Linq.Expressions;
using Cysaren.ServerSentinel.General;
using Cysaren.ServerSentinel.Net;
using NHibernate.Mapping.ByCode;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.SNMP
{
    /// <summary>
    /// Class which defines the mapping configuration for SnmpV3Credential.
    /// Used to map the domain entity to persistence entity (and vice versa).
    /// </summary>
    public class SnmpV3CredentialMapping : CredentialBaseMapping<SnmpV3Credential>
    {
        public SnmpV3CredentialMapping()
        {
            // Turns off lazy loading, so credentials are loaded directly rather than through
            // proxies.
            Lazy(false);

            // Associate properties with columns
            var param = Expression.Parameter(typeof (SnmpV3Credential), "x");
            // Username is resolved on CredentialBase with public and non-public instance flags, so
            // a non-public getter is still found. If no getter is found, Expression.Property
            // throws when the mapping is constructed.
            Property(Expression.Lambda<Func<SnmpV3Credential, string>>(Expression.Property(param,
                typeof (CredentialBase).GetMethod("get_Username", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null,
                    System.Type.EmptyTypes, null)), param));

            param = Expression.Parameter(typeof (SnmpV3Credential), "x");
            // GetMethod with only a name finds public getters only.
            Property(Expression.Lambda<Func<SnmpV3Credential, string>>(Expression.Property(param, typeof (SnmpV3Credential).GetMethod("get_Context")), param));


            // This parameter is shared by the next four lambdas, each of which declares it as its
            // own parameter.
            param = Expression.Parameter(typeof (SnmpV3Credential), "x");

            Property(
                Expression.Lambda<Func<SnmpV3Credential, string>>(
                    Expression.Property(param, typeof (SnmpV3Credential).GetMethod("get_AuthenticationPasswordEncrypted")),
                    param),
                column => column.Column("AuthPasswordEncrypted")); // Keep the property name but change the column name

            // EnumStringType stores the enum member name, so renaming a member breaks reading rows
            // that were already saved.
            Property(
                Expression.Lambda<Func<SnmpV3Credential, AuthenticationMethod>>(
                    Expression.Property(param, typeof (SnmpV3Credential).GetMethod("get_AuthenticationMethod")), param),
                map => map.Type<EnumStringType<AuthenticationMethod>>());

            Property(
                Expression.Lambda<Func<SnmpV3Credential, string>>(
                    Expression.Property(param, typeof (SnmpV3Credential).GetMethod("get_EncryptionPasswordEncrypted")),
                    param),
                column => column.Column("EncPasswordEncrypted")); // Keep the property name but change the column name

            Property(
                Expression.Lambda<Func<SnmpV3Credential, EncryptionsMethod>>(
                    Expression.Property(param, typeof (SnmpV3Credential).GetMethod("get_EncryptionMethod")), param),
                map => map.Type<EnumStringType<EncryptionsMethod>>());

            param = Expression.Parameter(typeof (SnmpV3Credential), "x");
            // LastChangedUtc is also resolved on CredentialBase with the non-public flags, like
            // Username.
            Property(
                Expression.Lambda<Func<SnmpV3Credential, DateTime>>(Expression.Property(param,
                    typeof (CredentialBase).GetMethod("get_LastChangedUtc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null,
                        System.Type.EmptyTypes, null)), param),
                map =>
                {
                    map.Type<UtcDateTimeType>(); // Keep DateTimes in UTC
                });
        }
    }
}
