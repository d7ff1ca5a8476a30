/*
 * Reads the comments of one node job with a GET on Core/Comments/NodeJob/{id}. Deletes a single
 * comment by handing the base path Core/Comments and the comment's numeric id to the client's
 * DeleteByIdAsync.
 */
using Rallatro;
using Rallatro.Interop;
using System.Threading.Tasks;

namespace Rallatro.Http.Core
{
    public static class NodeJobCommentExtensions
    {
        static ApiRouteBuilder GetBaseRouteBuilder()
        {
            return ApiRouteBuilder.CreateDefault("Core/Comments");
        }

        public static Task<GetNodeJobCommentsResponseParameters> GetNodeJobComments(this RestClient client, EntityIdentifier nodeJobId)
        {
            // The node job id is interpolated into the path, so the segment is EntityIdentifier's
            // ToString.
            var path = ApiRouteBuilder.CreateDefault($"Core/Comments/NodeJob/{nodeJobId}");

            return client.GetAsync<GetNodeJobCommentsResponseParameters>(path.ToString());
        }

        public static Task DeleteComment(this RestClient client, EntityIdentifier commentId)
        {
            // DeleteByIdAsync receives the base path and the id separately and composes the final
            // URL itself.
            return client.DeleteByIdAsync("Core/Comments", commentId.Value);
        }
    }
}
