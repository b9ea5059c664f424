using System;
using System.Linq;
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

public class AttachmentsAppService
    : FMCrudAppService<Attachment, AttachmentDto, AttachmentCreateDto, AttachmentUpdateDto, GetAttachmentsInput>,
        IAttachmentsAppService, ITransientDependency
{
    public AttachmentsAppService(FMDbContext dbContext, IMapper mapper)
        : base(dbContext, mapper)
    {
    }

    protected override IQueryable<Attachment> ApplyFilter(IQueryable<Attachment> query, GetAttachmentsInput input)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(input.Name), x => x.Name.Contains(input.Name))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Description), x => x.Description.Contains(input.Description))
            .WhereIf(!string.IsNullOrWhiteSpace(input.EntityType), x => x.EntityType.Contains(input.EntityType))
            .WhereIf(!string.IsNullOrWhiteSpace(input.EntityId), x => x.EntityId.Contains(input.EntityId))
            .WhereIf(!string.IsNullOrWhiteSpace(input.Group), x => x.Group.Contains(input.Group))
            .WhereIf(input.FileId.HasValue, x => x.FileId == input.FileId)
            .WhereIf(input.DisplayOrderMin.HasValue, x => x.DisplayOrder >= input.DisplayOrderMin)
            .WhereIf(input.DisplayOrderMax.HasValue, x => x.DisplayOrder <= input.DisplayOrderMax)
            .WhereIf(!string.IsNullOrWhiteSpace(input.MimeType), x => x.MimeType.Contains(input.MimeType));
    }
}
