/*
 * Backs a payment method create dialog: GET gives the form an empty create DTO, and POST sends the
 * form-bound DTO to the payment method application service.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Zaltavan.FM.Payments;

namespace Zaltavan.FM.Web.Pages.PaymentMethods
{
    public class CreateModalModel : FMPageModel
    {
        [BindProperty]
        public PaymentMethodCreateDto PaymentMethod { get; set; }

        private readonly IPaymentMethodAppService _paymentMethodAppService;

        public CreateModalModel(IPaymentMethodAppService paymentMethodAppService)
        {
            _paymentMethodAppService = paymentMethodAppService;
        }

        public async Task OnGetAsync()
        {
            PaymentMethod = new PaymentMethodCreateDto
            {

            };

            await Task.CompletedTask;
        }

        public async Task<IActionResult> OnPostAsync()
        {
            await _paymentMethodAppService.CreateAsync(PaymentMethod);
            // The 204 reply has no body, so no page is rendered after saving; if CreateAsync
            // throws, no 204 is sent.
            return NoContent();
        }
    }
}
