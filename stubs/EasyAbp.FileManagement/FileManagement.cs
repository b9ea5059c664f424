// Stand-in for the EasyAbp.FileManagement modules (not served here): a container's allowed file
// extensions come from configuration FileManagement:Containers:<name>:AllowedExtensions, and uploaded
// files are stored in the folder that FileManagement:Folder names, each under its new id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EasyAbp.FileManagement.Containers;
using EasyAbp.FileManagement.Files.Dtos;
using Microsoft.Extensions.Configuration;
using Volo.Abp.Content;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace EasyAbp.FileManagement
{
    public class FileManagementApplicationContractsModule : AbpModule
    {
    }
}

namespace EasyAbp.FileManagement.Web
{
    [DependsOn(typeof(FileManagementApplicationContractsModule))]
    public class FileManagementWebModule : AbpModule
    {
    }
}

namespace EasyAbp.FileManagement.Containers
{
    public class PublicFileContainerConfiguration
    {
        /// <summary>
        /// Each extension, with its leading dot, and whether it is allowed.
        /// </summary>
        public Dictionary<string, bool> FileExtensionsConfiguration { get; set; } = new();
    }
}

namespace EasyAbp.FileManagement.Files.Dtos
{
    public class CreateManyFileWithStreamInput
    {
        public string FileContainerName { get; set; }
        public Guid? OwnerUserId { get; set; }
        public Guid? ParentId { get; set; }
        public List<IRemoteStreamContent> FileContents { get; set; } = new();
    }

    public class CreateManyFileOutput
    {
        public List<CreateFileOutput> Items { get; set; } = new();
    }

    public class CreateFileOutput
    {
        public FileInfoDto FileInfo { get; set; }
    }

    public class FileInfoDto
    {
        public Guid Id { get; set; }
        public string FileName { get; set; }
    }
}

namespace EasyAbp.FileManagement.Files
{
    public interface IFileAppService
    {
        Task<PublicFileContainerConfiguration> GetConfigurationAsync(string fileContainerName, Guid? ownerUserId);

        Task<CreateManyFileOutput> CreateManyWithStreamAsync(CreateManyFileWithStreamInput input);
    }

    public class FileAppService : IFileAppService, ITransientDependency
    {
        private readonly IConfiguration _configuration;

        public FileAppService(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public Task<PublicFileContainerConfiguration> GetConfigurationAsync(string fileContainerName, Guid? ownerUserId)
        {
            var extensions = _configuration.GetSection($"FileManagement:Containers:{fileContainerName}:AllowedExtensions").Get<string[]>() ?? [];
            return Task.FromResult(new PublicFileContainerConfiguration
            {
                FileExtensionsConfiguration = extensions.ToDictionary(extension => extension, _ => true)
            });
        }

        /// <summary>
        /// This stub copies each stream straight into a file named by its new id and checks neither
        /// extension nor size. The EasyAbp service stores files through ABP blob storing and
        /// enforces its container's limits.
        /// </summary>
        public async Task<CreateManyFileOutput> CreateManyWithStreamAsync(CreateManyFileWithStreamInput input)
        {
            var folder = Path.Combine(_configuration["FileManagement:Folder"] ?? "files", input.FileContainerName ?? "default");
            Directory.CreateDirectory(folder);
            var output = new CreateManyFileOutput();
            foreach (var content in input.FileContents)
            {
                var file = new FileInfoDto { Id = Guid.NewGuid(), FileName = content.FileName };
                await using (var target = File.Create(Path.Combine(folder, file.Id.ToString("N"))))
                {
                    await content.GetStream().CopyToAsync(target);
                }

                output.Items.Add(new CreateFileOutput { FileInfo = file });
            }

            return output;
        }
    }
}
