using EditorModule.MessageSystem.CommandHeaders;
using EditorModule.Messages.CommandResults;

namespace ConnectionSettings.Application;

/// <summary>
/// The result channel receives the outcome of creating the component.
/// </summary>
public interface IAddNewSettingsService
{
    Task AddNew(Guid connectionSettingsComponentUId,string fileName, ReturnAddressHeader<CreateComponentByFileNamesResult> resultChannel);
}
