/*
 * Backs a modal that edits an account book along with its parent and child links. GET loads the
 * book into an update DTO and fetches its owner. It then looks up relation records twice, once for
 * each direction, and turns each record into the related book plus a comma-joined id string. POST
 * merges the submitted parent and child ids into the DTO and sends a single update.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;
using Zaltavan.FM.Accounts;
using Zaltavan.FM.Users;
using Zaltavan.FM.Web;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Identity;

namespace Zaltavan.FM.Web.Pages.AccountBooks
{
    public class EditModalModel : FMPageModel
    {
        private readonly IAccountBookAppService _accountBookAppService;
        private readonly IAppUserAppService _appUserAppService;
        private readonly IAccountBookRelationsAppService _accountBookRelationsAppService;

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }
        
        [BindProperty]
        public AccountBookUpdateDto AccountBook { get; set; }

        public IdentityUserDto Owner { get; set; }

        [BindProperty]
        public Guid[] ParentsIds { get; set; }
        [BindProperty]
        public Guid[] ChildrenIds { get; set; }
        /// <summary>
        /// Lacking BindProperty, these strings are set only during GET and are not read back on
        /// POST.
        /// </summary>
        [HiddenInput]
        public string CurrentParentsIds { get; set; }
        [HiddenInput]
        public string CurrentChildrenIds { get; set; }
        public List<AccountBookDto> CurrentParents { get; set; } = new();
        public List<AccountBookDto> CurrentChildren { get; set; } = new();

        public EditModalModel(
            IAccountBookAppService accountBookAppService, 
            IAppUserAppService appUserAppService, 
            IAccountBookRelationsAppService accountBookRelationsAppService)
        {
            _accountBookAppService = accountBookAppService;
            _appUserAppService = appUserAppService;
            _accountBookRelationsAppService = accountBookRelationsAppService;
        }
        
        public async Task OnGetAsync()
        {
            var dto = await _accountBookAppService.GetAsync(Id);
            AccountBook = ObjectMapper.Map<AccountBookDto, AccountBookUpdateDto>(dto);
            // Owner stays null when the book has no owner id.
            if (dto.OwnerId != null)
            {
                Owner = await _appUserAppService.GetAsync(dto.OwnerId!.Value);
            }
            // Relations with this book as slave point to its parents: a record with master P and
            // slave this book means P is a parent. Only the first 1000 records are read.
            var input = new GetAccountBookRelationsInput
            {
                SlaveId = Id,
                RelationType = AccountBookRelationType.ParentToChild,
                MaxResultCount = 1000,
                SkipCount = 0,
            };
            var parentRelations = await _accountBookRelationsAppService.GetListAsync(input);
            var currentParentsIds = new List<Guid>();
            foreach (var item in parentRelations.Items)
            {
                var book = await _accountBookAppService.GetAsync(item.MasterId);
                CurrentParents.Add(book);
                currentParentsIds.Add(book.Id);
            }
            // Sorting happens after the id list is filled, so CurrentParentsIds keeps the order
            // the service returned, not creation order.
            CurrentParents = CurrentParents.OrderBy(x => x.CreationTime).ToList();
            CurrentParentsIds = string.Join(",", currentParentsIds);
            // The same input object is reused for the children lookup. SlaveId is cleared so the
            // earlier filter no longer applies, which leaves this book as master and so points to
            // its children.
            input.MasterId = Id;
            input.RelationType = AccountBookRelationType.ParentToChild;
            input.SlaveId = null;
            var childrenRelations = await _accountBookRelationsAppService.GetListAsync(input);
            var currentChildrenIds = new List<Guid>();
            foreach (var item in childrenRelations.Items)
            {
                var book = await _accountBookAppService.GetAsync(item.SlaveId);
                CurrentChildren.Add(book);
                currentChildrenIds.Add(book.Id);
            }
            CurrentChildren = CurrentChildren.OrderBy(x => x.CreationTime).ToList();
            CurrentChildrenIds = string.Join(",", currentChildrenIds);
        }

        public async Task<IActionResult> OnPostAsync()
        {
            // Each submitted id is added only if the DTO list lacks it, so ids already in the
            // bound DTO are not duplicated. An empty array leaves the list as it was bound.
            if (ParentsIds.Length > 0)
            {
                foreach (var item in ParentsIds)
                {
                    AccountBook.ParentsIds.AddIfNotContains(item);
                }
            }
            if (ChildrenIds.Length > 0)
            {
                foreach (var item in ChildrenIds)
                {
                    AccountBook.ChildrenIds.AddIfNotContains(item);
                }
            }
            await _accountBookAppService.UpdateAsync(Id, AccountBook);
            return NoContent();
        }
    }
}
