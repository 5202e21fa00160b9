/*
 * Sets up the MVC site with transient mock product and category sources, calls the Telegram bot
 * helper's Test with the Telegram:Text setting before serving, and maps the default controller
 * route.
 */
using Web1.Interfaces;
using Web1.Mocks;
using Web1.Models;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews();
builder.Services.AddTransient<IAllProducts, MockProducts>();
builder.Services.AddTransient<IProductCategories, MockCategories>();

var app = builder.Build();

new TelgramBotHelper(app.Configuration).Test(app.Configuration["Telegram:Text"]!);

if (!app.Environment.IsDevelopment())
{
    app.UseExceptionHandler("/Home/Error");
}

app.MapControllerRoute(
    name: "default",
    pattern: "{controller=Home}/{action=Index}/{id?}");

app.Run();
