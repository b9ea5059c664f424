/*
 * The attachment entity and its CRUD service, which adds nothing to FMCrudAppService beyond its
 * type choices and is registered as transient.
 */
using System;
using AutoMapper;
using Volo.Abp.DependencyInjection;

namespace Zaltavan.FM.Attachments;

public class Attachment : FMEntity
{
    public string Name { get; set; }
    public string Description { get; set; }
    public string EntityType { get; set; }
    public string EntityId { get; set; }
    public string Group { get; set; }
    public Guid FileId { get; set; }
    public int DisplayOrder { get; set; }
    public string MimeType { get; set; }
}

/// <summary>
/// Uses separate create and update DTOs, though the update type adds no fields to the create one.
/// </summary>
public class AttachmentsAppService
    : FMCrudAppService<Attachment, AttachmentDto, AttachmentCreateDto, AttachmentUpdateDto, GetAttachmentsInput>,
        IAttachmentsAppService, ITransientDependency
{
    public AttachmentsAppService(FMDbContext dbContext, IMapper mapper)
        : base(dbContext, mapper)
    {
    }
}
