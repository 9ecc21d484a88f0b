// Stand-in for the app server's utility, support, wearable and push-registration calls, the blob SAS issuer,
// the Google Places calls the app makes for addresses, and the push outbox that tests read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json.Linq;
using static FenbeTo.Server.Program;

namespace FenbeTo.Server
{
    public static class Extras
    {
        static bool Blank(string s) => string.IsNullOrWhiteSpace(s);
        static bool containerReady;

        public static void Map(WebApplication app)
        {
            // Container URL + a container SAS (read/write/create) signed for the blob account (Azurite by default).
            app.MapGet("/api/utilities/sas", async (HttpContext h) =>
            {
                if (!h.Items.ContainsKey("user")) return Results.StatusCode(401);
                try
                {
                    var account = CloudStorageAccount.Parse(Environment.GetEnvironmentVariable("FENBETO_BLOB") ?? "UseDevelopmentStorage=true");
                    var container = account.CreateCloudBlobClient().GetContainerReference(Environment.GetEnvironmentVariable("FENBETO_BLOB_CONTAINER") ?? "fenbeto");
                    if (!containerReady) { await container.CreateIfNotExistsAsync(BlobContainerPublicAccessType.Blob, null, null); containerReady = true; }
                    var sas = container.GetSharedAccessSignature(new SharedAccessBlobPolicy
                    {
                        Permissions = SharedAccessBlobPermissions.Read | SharedAccessBlobPermissions.Write | SharedAccessBlobPermissions.Create | SharedAccessBlobPermissions.List,
                        SharedAccessStartTime = DateTimeOffset.UtcNow.AddMinutes(-5), SharedAccessExpiryTime = DateTimeOffset.UtcNow.AddHours(2)
                    });
                    var dto = new SASDTO { URI = container.Uri.AbsoluteUri.TrimEnd('/'), SAS = sas.StartsWith("?") ? sas : "?" + sas, Container = container.Name };
                    return Results.Content(J.Write(dto), "application/json");
                }
                catch (Exception e) when (e is StorageException || e is System.Net.Http.HttpRequestException || e is FormatException)
                {
                    return Results.StatusCode(503);
                }
            });
            app.On("GET", "/api/utilities/awards", c => c.S.Awards);
            app.On("GET", "/api/utilities/testcategories", c => c.S.TestCategories);
            app.On("GET", "/api/utilities/gamificationsubcategories", c => c.S.GamificationSubCategories);
            // Positions are the same for every academy here; academyID 0 = default list.
            app.On("GET", "/api/utilities/playerpositions", c => c.QI("academyID") == 0 || c.S.Academy(c.QI("academyID")) != null ? c.S.Positions : Fail(404), true);

            app.On("POST", "/api/support", c =>
            {
                var b = c.Body<SupportDTO>();
                if (b == null || Blank(b.Subject) || Blank(b.Body)) return Fail(400);
                var t = new SupportDTO { ID = Store.Next(c.S.Support, x => x.ID), Subject = b.Subject.Trim(), Body = b.Body, ImageURL = b.ImageURL, AuthorID = c.Me.Id, DateEntered = DateTime.UtcNow };
                c.S.Support.Add(t);
                return t;
            });
            // The tickets received, for tests to read back.
            app.On("GET", "/test/support", c => c.S.Support, true);

            // Wearable uploads that include the player, with totals over their periods.
            app.On("GET", "/api/wearables/{playerID}", c =>
            {
                var p = c.S.U(c.R("playerID"));
                if (!c.S.CanSeePlayer(c.Me, p)) return Fail(404);
                return c.S.PodData.Where(d => d.PlayerID == p.Id).GroupBy(d => d.UploadID).Select(g => (u: c.S.Uploads.FirstOrDefault(x => x.ID == g.Key), g)).Where(x => x.u != null)
                    .OrderByDescending(x => x.u.Date).Select(x => new TrackerUploadDTO
                    {
                        UploadID = x.u.ID, UploadName = x.u.Name, UploadDate = x.u.Date, IsAMatch = x.u.IsMatch, MaxSpeed = x.g.Max(d => d.MaxSpeed),
                        DistanceCovered = Math.Round(x.g.Sum(d => d.DistanceKM), 2), NumberOfSprints = x.g.Sum(d => d.Sprints)
                    }).ToList();
            });
            // One page per period of the upload.
            app.On("GET", "/api/wearables/{playerID}/period/{uploadID:int}", c =>
            {
                var p = c.S.U(c.R("playerID"));
                if (!c.S.CanSeePlayer(c.Me, p)) return Fail(404);
                var periods = c.S.PodData.Where(d => d.PlayerID == p.Id && d.UploadID == c.I("uploadID")).OrderBy(d => d.Period).ToList();
                double Pct(double part, double whole) => whole > 0 ? Math.Round(part / whole * 100, 1) : 0;
                return periods.Select((d, i) => new PlayerDataAggregateDTO
                {
                    CurrentPage = i + 1, TotalPages = periods.Count,
                    Player = new PlayerStatFieldsDTO
                    {
                        Pod = d.Pod, PlayerShirt = d.Shirt, PlayerName = p.Name, DistanceKM = d.DistanceKM, Accel = d.Accel, Decel = d.Decel, Sprints = d.Sprints,
                        MaxSpeed = d.MaxSpeed, AvgSpeed = d.AvgSpeed, MinHR = d.MinHR, AvgHR = d.AvgHR, MaxHR = d.MaxHR
                    },
                    FieldZones = d.Zones.Select(z => new FieldZonesDTO { ZoneName = z.ZoneName, DistanceKM = z.DistanceKM, Percentage = Pct(z.DistanceKM, d.Zones.Sum(x => x.DistanceKM)) }).ToList(),
                    SpeedRanges = d.Speeds.Select(z => new SpeedRangesDTO { RangeName = z.RangeName, DistanceKM = z.DistanceKM, Percentage = Pct(z.DistanceKM, d.Speeds.Sum(x => x.DistanceKM)) }).ToList(),
                    SprintResults = d.SprintList
                }).ToList();
            });

            // Push registration, as the app's NotificationService does it: get an id, then bind it to a device handle.
            app.On("GET", "/api/notifications", c =>
            {
                var d = new Device { RegistrationId = Guid.NewGuid().ToString(), UserID = c.Me.Id };
                c.S.Devices.Add(d);
                return d.RegistrationId;
            });
            app.On("POST", "/api/notifications", c =>
            {
                var b = c.Body<DeviceRegistration>();
                var d = c.S.Devices.FirstOrDefault(x => x.RegistrationId == b?.RegistrationId);
                if (d == null) return "Gone";
                if (Blank(b.Handle)) return Fail(400, "A device handle is needed.");
                c.S.Devices.RemoveAll(x => x != d && x.Handle == b.Handle);
                d.Handle = b.Handle; d.Platform = b.Platform ?? "fcm"; d.UserID = c.Me.Id;
                return "Successful";
            });
            app.On("POST", "/api/notifications/unlink/{registrationID?}", c =>
                c.S.Devices.RemoveAll(x => x.RegistrationId == c.R("registrationID") && x.UserID == c.Me.Id) > 0 ? "Removed" : "Gone");

            // What the push sender would have delivered, per device handle or per user; the devices bound to a handle.
            app.On("GET", "/outbox", c => c.S.Outbox.Where(o => o.to == c.Q("handle")).ToList(), true);
            app.On("GET", "/outbox/{userID}", c => c.S.Outbox.Where(o => o.userId == c.R("userID")).ToList(), true);
            app.On("GET", "/test/devices", c => c.S.Devices.Where(d => d.Handle == c.Q("handle")).ToList(), true);

            // Google Places autocomplete and details, answered from the seeded places and the academies' locations.
            app.On("GET", "/maps/api/place/autocomplete/json", c =>
            {
                // The key parameter is never read here, unlike Google Places, which answers
                // REQUEST_DENIED when the key is missing or invalid.
                var q = c.Q("input").Trim();
                var hits = Places(c.S).Where(p => q.Length > 0 && (p.Name.Contains(q, StringComparison.OrdinalIgnoreCase) || (p.Address ?? "").Contains(q, StringComparison.OrdinalIgnoreCase)))
                    .Take(5).Select(p => new GooglePlaceAutoCompletePrediction
                    {
                        Description = p.Name + ", " + p.Address, Id = p.PlaceId, PlaceId = p.PlaceId, Reference = p.PlaceId,
                        StructuredFormatting = new StructuredFormatting { MainText = p.Name, SecondaryText = p.Address }
                    }).ToList();
                return new GooglePlaceAutoCompleteResult { Status = hits.Count > 0 ? "OK" : "ZERO_RESULTS", AutoCompletePlaces = hits };
            }, true);
            app.On("GET", "/maps/api/place/details/json", c =>
            {
                // As in autocomplete, no key is checked here, whereas Google Places refuses a
                // details request without a valid key.
                var id = Blank(c.Q("placeid")) ? c.Q("place_id") : c.Q("placeid");
                var p = Places(c.S).FirstOrDefault(x => x.PlaceId == id);
                if (p == null) return new JObject { ["status"] = "NOT_FOUND" };
                return new JObject
                {
                    ["status"] = "OK",
                    ["result"] = new JObject
                    {
                        ["place_id"] = p.PlaceId, ["name"] = p.Name, ["formatted_address"] = p.Address,
                        ["geometry"] = new JObject { ["location"] = new JObject { ["lat"] = p.Lat, ["lng"] = p.Lng } }
                    }
                };
            }, true);
        }

        static IEnumerable<Place> Places(Store s) => s.Places.Concat(s.Locations.Where(l => !l.IsDeleted).Select(l =>
        {
            var ll = (l.LongitudeLatitude ?? "").Split(',');
            double.TryParse(ll[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var lat);
            double.TryParse(ll.Length > 1 ? ll[1] : "", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var lng);
            return new Place { PlaceId = "loc-" + l.ID, Name = l.Name, Address = l.Address, Lat = lat, Lng = lng };
        }));
    }
}
