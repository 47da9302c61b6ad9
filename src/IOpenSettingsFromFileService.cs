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
    public interface IOpenSettingsFromFileService
    {
        Task Open(Guid connectionSettingsComponentUId, string fileName, ReturnAddressHeader<SuccessfulResult> header);
    }
}
