/*
 * Stand-in for the studio's web server, which cannot be had: a POST saves each uploaded file
 * under the form's `mypath` field and the file's name, in the folder given to it, and answers
 * with what it saved; a GET serves the files of that folder. It listens on 127.0.0.1.
 * Start: dotnet run --project stubs/StudioServer -- PORT FOLDER
 */
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

public static class StudioServer {
	public static void Main(string[] args) {
		Start(int.Parse(args[0]), args[1]).WaitForShutdown();
	}

	/// <summary>
	/// Starts the server on the port (0: a free one); its address is in Urls.
	/// </summary>
	public static WebApplication Start(int port, string folder) {
		WebApplication app = WebApplication.Create();
		app.Urls.Add("http://127.0.0.1:" + port);
		app.MapPost("/{**path}", async (HttpRequest request) => {
			IFormCollection form = await request.ReadFormAsync();
			string saved = "";
			foreach (IFormFile file in form.Files) {
				string path = Path.Combine(form["mypath"], file.FileName);
				Directory.CreateDirectory(Path.Combine(folder, form["mypath"]));
				using (FileStream stream = File.Create(Path.Combine(folder, path))) await file.CopyToAsync(stream);
				saved += "saved " + path + " (" + file.Length + " bytes)\n";
			}
			return saved;
		});
		app.MapGet("/{**path}", (string path) => {
			string file = Path.Combine(folder, path ?? "");
			return File.Exists(file) ? Results.File(Path.GetFullPath(file), "application/octet-stream") : Results.NotFound();
		});
		app.Start();
		return app;
	}
}
