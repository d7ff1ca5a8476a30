/*
 * Follows node files from upload to deletion through the SDK. Two files are uploaded to one node,
 * and the bound server file of one gets a tag. The files are listed per node and server-wide, and
 * the content is read back. The second file is copied to another node, and the first is removed
 * from its node. Last, deleting a file still attached to nodes is expected to fail unless forced.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Inventory.Files;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkNodeFileTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkNodeFileTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task NodeFiles_AreUploadedReadListedTaggedCopiedAndDeleted()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("Котельная 11");
            await node.SaveAsync();
            var other = server.Nodes.NewNode("Котельная 12");
            await other.SaveAsync();
            // Uploads two bytes as a node file. BoundFile on the result is the Id of the
            // server-side file record used below.
            var act = await node.CreateNodeFileAsync("акт.txt", false, DateTime.Today, null, new MemoryStream(new byte[] { 1, 2 }));
            var scheme = await node.CreateNodeFileAsync("схема.txt", true, DateTime.Today, null, new MemoryStream(new byte[] { 3 }));
            var file = await server.Files.GetByIdAsync(act.BoundFile);
            // The tag is added to the server file record, not to the node file, and is saved
            // through it.
            file.Tags.Add(new FileTag("Акты"));
            await file.SaveAsync();

            var nodeFiles = await node.GetNodeFileListAsync(new GetNodeFileListOptions());
            // Read before any deletion, so both uploads are counted.
            var files = await server.Files.GetListAsync();
            var tagged = await server.Files.GetByIdAsync(act.BoundFile);
            var content = new MemoryStream();
            // The using block disposes the read stream after its bytes are copied into content.
            using (var stream = act.GetStreamForRead())
                stream.CopyTo(content);
            // After the copy, one file record is attached to two nodes, which the Nodes.Count
            // check below expects.
            await scheme.CopyToNode(other);
            // Removes the file from its node only. The single file left in the server list at the
            // end is expected to be this one's record.
            await act.DeleteAsync(false);

            Assert.Equal(new[] { "акт.txt", "схема.txt" }, nodeFiles.Select(f => f.FileName).OrderBy(n => n));
            Assert.Equal(2, files.Length);
            Assert.Equal(new byte[] { 1, 2 }, content.ToArray());
            Assert.Equal("Акты", tagged.Tags.Single().Title);
            Assert.Equal("схема.txt", (await node.GetNodeFileListAsync(new GetNodeFileListOptions())).Single().FileName);
            Assert.Equal("схема.txt", (await other.GetNodeFileListAsync(new GetNodeFileListOptions())).Single().FileName);
            Assert.Equal(2, (await server.Files.GetByIdAsync(scheme.BoundFile)).Nodes.Count);
            var attached = await server.Files.GetByIdAsync(scheme.BoundFile);
            // Deleting a file still attached to nodes without force is expected to throw. A forced
            // delete then detaches it from the other node as well.
            await Assert.ThrowsAsync<ForceDeleteRequiredException>(() => attached.DeleteAsync(false));
            await attached.DeleteAsync(true);
            Assert.Empty(await other.GetNodeFileListAsync(new GetNodeFileListOptions()));
            Assert.Single(await server.Files.GetListAsync());
            await server.DisconnectAsync();
        }
    }
}
