using System;
using System.Threading.Tasks;
using EditorModule.MessageSystem.CommandHeaders;
using EditorModule.MessageSystem;

namespace ConnectionSettings.Application;

/// <summary>
/// The header receives the SuccessfulResult when opening is done.
/// </summary>
public interface IOpenSettingsFromFileService
{
    Task Open(Guid connectionSettingsComponentUId, string fileName, ReturnAddressHeader<SuccessfulResult> header);
}
