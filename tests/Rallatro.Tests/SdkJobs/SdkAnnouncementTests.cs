/*
 * Checks announcements end to end. The admin creates announcements, some addressed to accounts,
 * and reads them back both as a list and by id. For an announcement addressed to the operator, the
 * operator's own connection sees it as a notification. Its read state and the unread counters then
 * change as the notification is marked read and deleted.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Administration;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkAnnouncementTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkAnnouncementTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task Announcements_TwoSaved_OneReadByIdWithRecipientsAndDate()
        {
            var server = await _standIn.ConnectAsync();
            // One announcement gets a null date and the other a date a week ahead; the list check
            // only requires each DateTime to be later than an hour ago, which both satisfy.
            var first = server.Announcements.NewAnnouncement("Плановые работы в субботу", null);
            first.Accounts.Add((await server.Accounts.GetListAsync()).Single(a => a.Login == "admin"));
            await first.SaveAsync();
            await server.Announcements.NewAnnouncement("Обновление сервера", DateTime.Today.AddDays(7)).SaveAsync();

            // The server is shared across the class, so the list is narrowed to the two
            // announcements made here before they are counted.
            var list = (await server.Announcements.GetListAsync()).Where(a => a.Message == "Обновление сервера" || a.Id == first.Id).ToList();
            // The Accounts flag asks for recipients to be loaded; read.Accounts is then expected
            // to hold only the admin.
            var read = await server.Announcements.GetByIdAsync(first.Id, AnnouncementInfoFlags.Accounts);

            Assert.Equal(2, list.Count);
            Assert.All(list, a => Assert.True(a.DateTime > DateTime.UtcNow.AddHours(-1)));
            Assert.Equal("Плановые работы в субботу", read.Message);
            Assert.Equal(first.DateTime, read.DateTime);
            Assert.Equal("Администратор", read.Accounts.Single().DisplayName);
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task AnnouncementToOperator_IsListedCountedMarkedReadAndDeleted()
        {
            var admin = await _standIn.ConnectAsync();
            var announcement = admin.Announcements.NewAnnouncement("Проверьте показания", null);
            announcement.Accounts.Add((await admin.Accounts.GetListLimitedAsync()).Single(a => a.DisplayName == "Оператор"));
            await announcement.SaveAsync();
            var operatorServer = await _standIn.ConnectAsync("operator", "operator");

            // Single requires this to be the operator's only notification at this point.
            var notice = (await operatorServer.Notifications.GetListAsync()).Single();
            var unread = await operatorServer.Notifications.GetUnreadCount();
            await operatorServer.Notifications.MarkNotificationAsReadByIdAsync(notice.Id);
            var marked = (await operatorServer.Notifications.GetListAsync()).Single();
            // Deletion is by type, so every announcement notification of the operator is removed,
            // not just this one.
            await operatorServer.Notifications.DeleteNotificationsAsync(new[] { NotificationType.Announcement });

            Assert.Equal("Проверьте показания", notice.Message);
            Assert.False(notice.IsRead);
            Assert.Equal(1, unread.Total);
            Assert.Equal(1, unread.UnreadNotification[NotificationType.Announcement]);
            Assert.True(marked.IsRead);
            // Counted after both the mark and the delete, so the total of 0 would follow from
            // either step alone.
            Assert.Equal(0, (await operatorServer.Notifications.GetUnreadCount()).Total);
            Assert.Empty(await operatorServer.Notifications.GetListAsync());
            await operatorServer.DisconnectAsync();
            await admin.DisconnectAsync();
        }
    }
}
