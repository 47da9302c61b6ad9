/*
 * A contract for opening a component's connection settings from a file. Success is confirmed
 * through a SuccessfulResult return header.
 */
using System;
using System.Threading.Tasks;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;

namespace ConnectionSettings.Application
{
    /// <summary>
    /// The header receives the SuccessfulResult when opening is done.
    /// </summary>
    public interface IOpenSettingsFromFileService
    {
        Task Open(Guid connectionSettingsComponentUId, string fileName, ReturnAddressHeader<SuccessfulResult> header);
    }
}
