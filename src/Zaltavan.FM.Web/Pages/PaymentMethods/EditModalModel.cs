/*
 * Backs a payment method edit dialog. GET fetches the stored record by Id and maps it into the
 * update DTO for the form. POST sends the bound DTO to UpdateAsync with that same Id.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.Payments;

namespace Zaltavan.FM.Web.Pages.PaymentMethods
{
    public class EditModalModel : FMPageModel
    {
        /// <summary>
        /// Bound on GET and POST alike and rendered as a hidden field, so the Id read from the
        /// query string returns with the posted form.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public PaymentMethodUpdateDto PaymentMethod { get; set; }

        private readonly IPaymentMethodAppService _paymentMethodAppService;

        public EditModalModel(IPaymentMethodAppService paymentMethodAppService)
        {
            _paymentMethodAppService = paymentMethodAppService;
        }

        public async Task OnGetAsync()
        {
            var paymentMethodDto = await _paymentMethodAppService.GetAsync(Id);
            // The service returns a full PaymentMethodDto, and ObjectMapper copies it into the
            // narrower update DTO that the form binds to.
            PaymentMethod = ObjectMapper.Map<PaymentMethodDto, PaymentMethodUpdateDto>(paymentMethodDto);
        }

        public async Task<IActionResult> OnPostAsync()
        {
            await _paymentMethodAppService.UpdateAsync(Id, PaymentMethod);
            return NoContent();
        }
    }
}
