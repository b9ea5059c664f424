/*
 * Contracts for attachment records, each tying a stored file, by FileId, to some other record
 * named by EntityType and EntityId. Create and update share one field set through inheritance. The
 * list input lets callers narrow by owner, group, file and MIME type, and by a display order
 * range.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;

namespace Zaltavan.FM.Attachments;

/// <summary>
/// A stored file attached to a record of any type, named by EntityType and EntityId.
/// </summary>
public class AttachmentDto : CreationAuditedEntityDto<Guid>
{
    public string Name { get; set; }
    public string Description { get; set; }
    public string EntityType { get; set; }
    /// <summary>
    /// A string rather than a Guid, so the owning record's key is held in text form whatever its
    /// type.
    /// </summary>
    public string EntityId { get; set; }
    public string Group { get; set; }
    public Guid FileId { get; set; }
    /// <summary>
    /// Sort key among attachments; the list filter takes it as an optional min/max range.
    /// </summary>
    public int DisplayOrder { get; set; }
    public string MimeType { get; set; }
}

public class AttachmentCreateDto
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

public class AttachmentUpdateDto : AttachmentCreateDto
{
}

public class GetAttachmentsInput : PagedResultRequestDto
{
    public string Name { get; set; }
    public string Description { get; set; }
    public string EntityType { get; set; }
    public string EntityId { get; set; }
    public string Group { get; set; }
    public Guid? FileId { get; set; }
    public int? DisplayOrderMin { get; set; }
    public int? DisplayOrderMax { get; set; }
    public string MimeType { get; set; }
}

public interface IAttachmentsAppService
{
    Task<PagedResultDto<AttachmentDto>> GetListAsync(GetAttachmentsInput input);
    Task<AttachmentDto> GetAsync(Guid id);
    Task<AttachmentDto> CreateAsync(AttachmentCreateDto input);
    Task<AttachmentDto> UpdateAsync(Guid id, AttachmentUpdateDto input);
}
