using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Zaltavan.FM;

// Builds the services from FMWebHostModule and its dependencies and sets up the request pipeline.
// The modules are then initialized, which creates the database, before the app starts serving.
var builder = WebApplication.CreateBuilder(args);
builder.Services.ReplaceConfiguration(builder.Configuration);
await builder.Services.AddApplicationAsync<FMWebHostModule>();

var app = builder.Build();
app.UseStaticFiles();
app.UseAuthentication();
app.UseAuthorization();
app.MapRazorPages();
app.MapControllers();
await app.Services.GetRequiredService<IAbpApplicationWithExternalServiceProvider>().InitializeAsync(app.Services);
await app.RunAsync();

public partial class Program
{
}
