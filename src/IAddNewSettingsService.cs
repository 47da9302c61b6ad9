/*
 * A contract for adding connection settings for a component from a file name. The reply goes
 * through a CreateComponentByFileNamesResult return header.
 */
using System;
using System.Threading.Tasks;
using EditorModule.MessageSystem.CommandHeaders;
using EditorModule.Messages.CommandResults;

namespace ConnectionSettings.Application
{
    /// <summary>
    /// The result channel receives the outcome of creating the component.
    /// </summary>
    public interface IAddNewSettingsService
    {
        Task AddNew(Guid connectionSettingsComponentUId, string fileName, ReturnAddressHeader<CreateComponentByFileNamesResult> resultChannel);
    }
}
