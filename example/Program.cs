/*
 * Runs a short session against the library: it builds the database file, adds a city through
 * PodosatDataProvider and a patient through a Podosat7Entities context, then prints the cities
 * found by postcode, the patients found by a name filter and the available languages.
 */
using System;
using System.IO;
using P7DataCenter;

// The library's example: a calling program's few jobs on the SQL Server stand-in's database
// (example.db, built afresh from src/Podosat7Entities.sql on each run).
class Program
{
    static void Main()
    {
        // example.db resolves against the working directory, while the SQL script is looked up in
        // the program's own folder.
        SqlServerStandIn.StandInDatabase.Create(Path.GetFullPath("example.db"), Path.Combine(AppContext.BaseDirectory, "Podosat7Entities.sql"));

        // The returned city supplies the ID that the patient added below points to.
        var city = PodosatDataProvider.InsertCity(new City { City_ID = Guid.NewGuid().ToString(), City_Name = "Lausanne", City_PostCode = "1003" });
        using (var context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
        {
            context.Patient.Add(new Patient { Pati_ID = Guid.NewGuid().ToString(), Pati_FirstName = "Lea", Pati_LastName = "Muller", Pati_BirthDate = new DateTime(1990, 3, 12), Pati_CityID = city.City_ID, Pati_CreatedDate = DateTime.Now });
            context.SaveChanges();
        }

        foreach (var item in PodosatDataProvider.GetCitiesByPostcode("1003"))
            Console.WriteLine("City " + item.Value + ": " + item.Display);
        foreach (var patient in PodosatDataProvider.GetPatientsByFilter("muller lea"))
            Console.WriteLine("Patient " + patient.Pati_ID + ": " + patient.Pati_LastName + " " + patient.Pati_FirstName + ", born " + patient.BirthDateString);
        foreach (var language in PodosatDataProvider.GetAvailableLanguages())
            Console.WriteLine("Language " + language.Value + ": " + language.Display);
    }
}
