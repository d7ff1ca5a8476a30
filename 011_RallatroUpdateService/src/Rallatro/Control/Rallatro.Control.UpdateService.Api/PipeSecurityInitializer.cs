/*
 * Builds the access control list for the update service's named pipe. Initialize adds rules in a
 * fixed order: full control for the owner of the current process token, then read/write for an
 * administrators group, for local users when requested, for NetworkService and for a named
 * account, and finally a deny for network logons. Each optional grant sits in its own try block,
 * so a failure is logged and the remaining rules are still added.
 */
using System;
using System.DirectoryServices.ActiveDirectory;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using NLog;
using Rallatro.UpdateService.Control;

namespace Rallatro.UpdateService.Control
{
    static class PipeSecurityInitializer
    {
        private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Создает и инициализирует ACL.
        /// </summary>
        public static PipeSecurity Initialize(bool allowNonAdmins)
        {
            // Computed once, so the choice of administrators group and the local-users rule below
            // are based on the same answer.
            var isDomainController = IsDomainController();

            var pipeSecurity = new PipeSecurity();

            // Все владельцу.
            var ownerSid = WindowsIdentity.GetCurrent().Owner;
            // This grant has no try block, so an exception here reaches the caller and no ACL is
            // returned.
            pipeSecurity.AddAccessRule(new PipeAccessRule(ownerSid, PipeAccessRights.FullControl, AccessControlType.Allow));

            // Администраторам.
            try
            {
                SecurityIdentifier adminSid;
                // On a domain controller the Domain Admins SID is built from the domain SID;
                // elsewhere the machine's built-in Administrators group is used. If the domain
                // lookup throws, the catch below logs it and no administrators rule is added.
                if (isDomainController)
                {
                    var domainSid = GetDomainSecurityIdentifier();
                    adminSid = new SecurityIdentifier(WellKnownSidType.AccountDomainAdminsSid, domainSid);
                }
                else
                {
                    adminSid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                }
                pipeSecurity.AddAccessRule(new PipeAccessRule(adminSid, PipeAccessRights.ReadWrite, AccessControlType.Allow));
            }
            catch (Exception ex)
            {
                if (isDomainController)
                    _logger.Error("Не удалось разрешить доступ к службе обновления для группы Администраторов домена. " + ex.Message);
                else
                    _logger.Error("Не удалось разрешить доступ к службе обновления для группы локальных Администраторов. " + ex.Message);
            }

            // Всем пользователям компьютера.
            if (!isDomainController && allowNonAdmins)
            {
                // Local Users get access only on a machine that is not a domain controller and
                // only when allowNonAdmins is true.
                try
                {
                    var builtinUserSid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                    pipeSecurity.AddAccessRule(new PipeAccessRule(builtinUserSid, PipeAccessRights.ReadWrite, AccessControlType.Allow));
                }
                catch (Exception ex)
                {
                    _logger.Error("Не удалось разрешить доступ к службе обновления для группы локальных пользователей. " + ex.Message);
                }
            }
            
            // Сетевой службе.
            try
            {
                var builtinNetworkServiceSid = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
                pipeSecurity.AddAccessRule(new PipeAccessRule(builtinNetworkServiceSid, PipeAccessRights.ReadWrite, AccessControlType.Allow));
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось разрешить доступ к службе обновления для учетной записи NetworkService. " + ex.Message);
            }

            // Пользователям управления обновлениями.
            var userTranslator = new NTAccount(@"Обновление ЛЭРС УЧЕТ");

            // Translate resolves the account name to a SID and throws if no such account or group
            // exists; then only the error is logged.
            try
            {
                var userSid = userTranslator.Translate(typeof(SecurityIdentifier));
                pipeSecurity.AddAccessRule(new PipeAccessRule(userSid, PipeAccessRights.ReadWrite, AccessControlType.Allow));
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось разрешить доступ к службе обновления для группы \"Обновление ЛЭРС УЧЕТ\". " + ex.Message);
            }

            // Запретим сетевой доступ ко всем учетным записям.
            var networkSid = new SecurityIdentifier(WellKnownSidType.NetworkSid, null);
            // In canonical ACL order deny entries come before allow entries, so a caller whose
            // token carries the Network SID is refused even when a group allowed above also
            // matches. This rule is outside any try block.
            pipeSecurity.AddAccessRule(new PipeAccessRule(networkSid, PipeAccessRights.FullControl, AccessControlType.Deny));
            
            return pipeSecurity;
        }

        /// <summary>
        /// The ProductType value LanmanNT marks a domain controller. A missing or non-string value,
        /// or any exception while reading it, gives false.
        /// </summary>
        private static bool IsDomainController()
        {
            object productTypeKeyValue;

            try
            {
                productTypeKeyValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\ProductOptions", "ProductType", null);
            }
            catch
            {
                return false;
            }

            var productType = productTypeKeyValue as string;
            return productType != null && productType == @"LanmanNT";
        }

        /// <summary>
        /// Reads objectSid from the directory entry of the computer's domain. It throws when the
        /// domain cannot be found, and Initialize catches that.
        /// </summary>
        private static SecurityIdentifier GetDomainSecurityIdentifier()
        {
            using (var domain = Domain.GetComputerDomain())
            {
                var value = domain.GetDirectoryEntry().Properties["objectSid"].Value;
                return new SecurityIdentifier((byte[])value, 0);
            }
        }
    }
}
