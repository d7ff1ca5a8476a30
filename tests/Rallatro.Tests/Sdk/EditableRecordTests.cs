/*
 * Tests the save and delete rules of EditableRecord through a test subclass whose SaveCore and
 * DeleteCore only count calls. A new record has no id until saved. An existing record is only sent
 * when something was marked modified. A deleted record becomes invalid and refuses a later save.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Interop;
using Xunit;

namespace Rallatro.Tests.Sdk
{
    public class EditableRecordTests
    {
        /// <summary>
        /// Запись, которую сервер сохраняет под номером 7 и удаляет; считает отправленные запросы.
        /// </summary>
        private sealed class Record : EditableRecord
        {
            /// <summary>
            /// Count calls to SaveCore and DeleteCore.
            /// </summary>
            public int Saves;
            public int Deletes;

            public Record(RallatroServer server) : base(server) { }

            public Record(int id, RallatroServer server) : base(id, server) { }

            /// <summary>
            /// Marks the Title property modified.
            /// </summary>
            public void Change() => SetModified("Title");

            protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
            {
                Saves++;
                return Task.FromResult(new BaseSaveResponseParameters { Id = 7 });
            }

            protected override Task DeleteCore(bool force)
            {
                Deletes++;
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task NewSupplier_IsNew_AndCannotBeDeletedBeforeSave()
        {
            // NewSupplier gives a record that has not been saved yet.
            var supplier = new RallatroServer().Suppliers.NewSupplier("Водоканал", SystemType.ColdWater);

            Assert.True(supplier.IsNewRecord);
            supplier.Comment = "Договор 12";
            Assert.True(supplier.IsModified);
            // A new record has nothing on the server to delete, so the delete is refused.
            await Assert.ThrowsAsync<InvalidOperationException>(() => supplier.DeleteAsync());
        }

        [Fact]
        public async Task Save_GivesNewRecordItsId_AndClearsModified()
        {
            var record = new Record(new RallatroServer());

            await record.SaveAsync();

            // The id comes from the save response.
            Assert.Equal(7, record.Id);
            Assert.False(record.IsNewRecord);
            Assert.False(record.IsModified);
        }

        [Fact]
        public async Task UnmodifiedExistingRecord_IsNotSent()
        {
            var record = new Record(3, new RallatroServer());

            // Nothing is modified yet, so this save does not call SaveCore.
            await record.SaveAsync();
            record.Change();
            await record.SaveAsync();

            // Only the save after Change reached SaveCore, so the count is 1.
            Assert.Equal(1, record.Saves);
            // An existing record keeps its id even though SaveCore returned 7.
            Assert.Equal(3, record.Id);
        }

        [Fact]
        public async Task DeletedRecord_IsInvalid_AndRefusesSave()
        {
            var record = new Record(3, new RallatroServer());

            await record.DeleteAsync();

            Assert.True(record.IsInvalidRecord);
            await Assert.ThrowsAsync<InvalidOperationException>(() => record.SaveAsync());
            // The delete itself reached DeleteCore once before the record turned invalid.
            Assert.Equal(1, record.Deletes);
        }
    }
}
