using DALVENIA.BrimenoBridge;

// appsettings.json is copied to the output folder, so it is read from there whatever the current directory.
var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings
{
    Args = args,
    ContentRootPath = AppContext.BaseDirectory
});
builder.Services.AddBrimenoBridge(builder.Configuration);
builder.Build().Run();
