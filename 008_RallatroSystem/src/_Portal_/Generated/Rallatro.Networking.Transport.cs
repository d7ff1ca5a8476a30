/*
 * Declares the callback signature for a received message: operation id, request id and raw payload
 * bytes.
 */
namespace Rallatro.Networking.Transport
{
    delegate void MessageReceivedHandler(int operationId, int requestId, byte[] data);
}
