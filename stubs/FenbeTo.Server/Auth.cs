// Stand-in for the app's sign-in server (connect/token) and its account and sign-up calls.
using System;
using System.Linq;
using System.Security.Cryptography;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using static FenbeTo.Server.Program;

namespace FenbeTo.Server
{
    public static class Auth
    {
        const int TokenLifetime = 86400;
        static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
        static bool Blank(string s) => string.IsNullOrWhiteSpace(s);
        static IResult Refuse(string error, string description) =>
            Results.Content(J.Write(new AuthErrorModel { ErrorMessage = error, ErrorDescription = description }), "application/json", null, 400);
        public static bool NameTaken(Store s, string userName) =>
            s.Users.Any(u => Same(u.UserName, userName)) || s.Registrations.Any(r => Same(r.UserName, userName));

        public static void Map(WebApplication app)
        {
            app.On("POST", "/connect/token", Token, true);

            app.On("GET", "/api/me", c =>
            {
                var u = c.Me; var a = c.S.Academy(u.AcademyID);
                return new MeDTO
                {
                    Id = u.Id, UserName = u.UserName, Email = u.Email, FirstName = u.FirstName, LastName = u.LastName, UserPicture = u.Image,
                    Roles = u.Roles, Permissions = c.S.Permissions(u), Currency = a?.Currency, SupportInvoice = a?.IsStripeLinked ?? false,
                    Groups = u.Roles.ToList(),
                    AcademyID = u.AcademyID, UniqueReference = u.UniqueReference, LanguageID = u.LanguageID
                };
            });

            // The caller sends only the fields it edits; the others stay as they are.
            app.On("PUT", "/api/me", c =>
            {
                var b = c.Body<ApplicationUserDTO>(); var u = c.Me;
                if (b == null) return Fail(400);
                if (!Blank(b.Email))
                {
                    if (!b.Email.Contains('@') || c.S.Users.Any(x => x != u && Same(x.Email, b.Email))) return Fail(409);
                    u.Email = b.Email.Trim();
                }
                if (!Blank(b.FirstName)) u.FirstName = b.FirstName.Trim();
                if (!Blank(b.LastName)) u.LastName = b.LastName.Trim();
                if (b.LanguageID != null) u.LanguageID = b.LanguageID.Value;
                if (b.userImage != null) u.Image = b.userImage;
                if (b.mobileNumber != null) u.Mobile = b.mobileNumber;
                if (b.homeTel != null) u.HomeTel = b.homeTel;
                if (b.dateOfBirth != null) u.DateOfBirth = b.dateOfBirth;
                return c.S.Dto(u);
            });

            // Empty reply = changed; a JSON string = the reason it was not.
            app.On("POST", "/api/me/password/update", c =>
            {
                var b = c.Body<ChangePasswordDTO>();
                if (b == null) return Fail(400, "Nothing was sent.");
                if (b.OldPassword != c.Me.Password) return Fail(400, "The current password is not correct.");
                if (Blank(b.NewPassword) || b.NewPassword.Length < 6) return Fail(400, "The new password must have at least 6 characters.");
                if (b.NewPassword != b.ConfirmPassword) return Fail(400, "The new password and its confirmation do not match.");
                c.Me.Password = b.NewPassword;
                return null;
            });

            app.On("POST", "/api/accounts/resetpassword/{username}", c =>
            {
                var u = c.S.Users.FirstOrDefault(x => Same(x.UserName, c.R("username")) || Same(x.Email, c.R("username")));
                return u == null ? Fail(404, "No account has that user name.") : $"A link to reset the password was sent to {Mask(u.Email)}.";
            }, true);

            app.On("GET", "/api/registration/{academyID:int}/academy", c =>
            {
                var a = c.S.Academy(c.I("academyID"));
                return a == null || !a.IsActive ? Fail(404) : new AcademyDetailsDTO { AcaademyID = a.ID, AcademyName = a.Name };
            }, true);
            // true = taken.
            app.On("GET", "/api/registration/email/{email}", c =>
                c.S.Users.Any(u => Same(u.Email, c.R("email"))) || c.S.Registrations.Any(r => Same(r.Email, c.R("email"))), true);
            app.On("GET", "/api/registration/username/{username}", c => NameTaken(c.S, c.R("username")), true);

            app.On("POST", "/api/registration/{academyID:int}/coach", c =>
            {
                var a = c.S.Academy(c.I("academyID")); var b = c.Body<RegisteredCoachDTO>();
                if (a == null || b == null || Blank(b.FirstName) || Blank(b.LastName) || Blank(b.UserName) || b.DateOfBirth == null) return Fail(400);
                if (NameTaken(c.S, b.UserName)) return Fail(409);
                c.S.Registrations.Add(new Registration
                {
                    ID = Store.Next(c.S.Registrations, r => r.ID), Kind = UserGroup.Coach, AcademyID = a.ID, UserName = b.UserName.Trim(), FirstName = b.FirstName,
                    LastName = b.LastName, Email = b.EmailAddress, Mobile = b.MobileTelephone, DateOfBirth = b.DateOfBirth, Qualifications = b.Qualifications,
                    Emergency = new PlayerEmergencyDTO { FirstContactName = b.EmergencyName, FirstContactNumber = b.EmergencyNumber }
                });
                c.S.Push(c.S.Directors(a.ID).Select(d => d.Id), "CoachRegistration", b.FirstName + " " + b.LastName, "has just registered as a coach");
                return b;
            }, true);

            app.On("POST", "/api/registration/{academyID:int}/parent", c =>
            {
                var a = c.S.Academy(c.I("academyID")); var b = c.Body<RegisteredParentDTO>();
                if (a == null || b == null || Blank(b.FirstName) || Blank(b.LastName) || Blank(b.UserName) || Blank(b.Password) || b.Password != b.ConfirmPassword) return Fail(400);
                if (NameTaken(c.S, b.UserName)) return Fail(409);
                c.S.Users.Add(new User
                {
                    Id = Guid.NewGuid().ToString(), UserName = b.UserName.Trim(), Email = b.EmailAddress, Password = b.Password, FirstName = b.FirstName,
                    LastName = b.LastName, Mobile = b.MobileTelephone, AcademyID = a.ID, JoinDate = DateTime.UtcNow, UniqueReference = NextReference(c.S),
                    Roles = { UserGroup.Parent }
                });
                b.Password = b.ConfirmPassword = null;
                return b;
            }, true);

            app.On("POST", "/api/registration/{academyID:int}/player", c =>
            {
                var a = c.S.Academy(c.I("academyID")); var b = c.Body<RegisteredPlayerDTO>();
                var squad = c.S.Squads.FirstOrDefault(s => s.ID == b?.SquadIdentifier && s.AcademyID == a?.ID && !s.IsDeleted);
                if (a == null || b == null || squad == null && b.SquadIdentifier != 0 || Blank(b.FirstName) || Blank(b.LastName) || Blank(b.UserName) || b.DateOfBirth == null) return Fail(400);
                if (NameTaken(c.S, b.UserName)) return Fail(409);
                var r = new Registration
                {
                    ID = Store.Next(c.S.Registrations, x => x.ID), Kind = UserGroup.Player, AcademyID = a.ID, SquadID = squad?.ID ?? 0, UserName = b.UserName.Trim(),
                    FirstName = b.FirstName, LastName = b.LastName, Email = b.EmailAddress, Mobile = b.MobileTelephone, DateOfBirth = b.DateOfBirth,
                    PositionID = b.PositionID == 0 ? null : b.PositionID,
                    Emergency = new PlayerEmergencyDTO
                    {
                        FathersMobile = b.FathersMobile, FathersEmailAddress = b.FathersEmail, MothersMobile = b.MothersMobile, MothersEmailAddress = b.MothersEmail,
                        SchoolYear = b.SchoolYear, SchoolDetails = b.SchoolDetails, DoctorsName = b.DoctorsName, SurgeryName = b.SurgeryName,
                        SurgeryAddress = b.SurgeryAddress, SurgeryTelephone = b.SurgeryTelephone, Illness = b.Illness, Allergies = b.Allergies,
                        BoneFractures = b.Bonefractures, OtherConditions = b.OtherConditions, FirstContactName = b.FirstContactName,
                        FirstContactNumber = b.FirstContactNumber, SecondContactName = b.SecondContactName, SecondContactNumber = b.SecondContactNumber,
                        ThirdContactName = b.ThirdContactName, ThirdContactNumber = b.ThirdContactNumber, PositionID = b.PositionID == 0 ? null : b.PositionID,
                        PreferredPosition = b.PreferredPosition
                    }
                };
                c.S.Registrations.Add(r);
                c.S.Push(c.S.Directors(a.ID).Concat(c.S.CoachesOf(squad?.ID ?? 0)).Select(d => d.Id), "PlayerRegistration", b.FirstName + " " + b.LastName, "has just registered for " + (squad?.Name ?? a.Name), squad?.Name);
                b.PlayerId = r.ID; b.RequirePayment = squad?.RequirePaymentToRegister ?? false;
                return b;
            }, true);

            // Test only: what the academy's admin site does when it accepts a coach or player sign-up.
            app.On("POST", "/test/registrations/{username}/approve", c =>
            {
                var r = c.S.Registrations.FirstOrDefault(x => Same(x.UserName, c.R("username")));
                if (r == null || Blank(c.Q("password"))) return Fail(400, "Give a pending user name and ?password=.");
                var u = new User
                {
                    Id = Guid.NewGuid().ToString(), UserName = r.UserName, Email = r.Email, Password = c.Q("password"), FirstName = r.FirstName, LastName = r.LastName,
                    Mobile = r.Mobile, DateOfBirth = r.DateOfBirth, AcademyID = r.AcademyID, JoinDate = DateTime.UtcNow, UniqueReference = NextReference(c.S),
                    Qualifications = r.Qualifications, PositionID = r.PositionID, Emergency = r.Emergency, Roles = { r.Kind }
                };
                if (r.SquadID != 0) u.Squads.Add(r.SquadID);
                if (u.Emergency != null) u.Emergency.UserID = u.Id;
                c.S.Registrations.Remove(r); c.S.Users.Add(u);
                return c.S.Dto(u);
            }, true);
        }

        static int NextReference(Store s) => s.Users.Max(u => u.UniqueReference) + 1;
        static string Mask(string email) => Blank(email) || !email.Contains('@') ? "the address on the account" : email[0] + "***" + email.Substring(email.IndexOf('@'));
        static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();

        // OAuth2 token endpoint: password and refresh_token grants, form-encoded as the app sends them.
        static object Token(Ctx c)
        {
            var form = QueryHelpers.ParseQuery(c.Text);
            string F(string k) => form.TryGetValue(k, out var v) ? v.ToString() : null;
            // Any non-blank client_id is accepted and no client secret is read. An OAuth2 token
            // endpoint checks the client against those it knows and answers invalid_client for an
            // unknown one.
            if (Blank(F("client_id"))) return Refuse("invalid_client", "The client application is not known.");
            User u;
            switch (F("grant_type"))
            {
                case "password":
                    u = c.S.Users.FirstOrDefault(x => Same(x.UserName, F("username")) || Same(x.Email, F("username")));
                    if (u == null || u.Password != F("password")) return Refuse("invalid_grant", "The user name or password is incorrect.");
                    if (!u.IsActive) return Refuse("invalid_grant", "This account has been deactivated.");
                    break;
                case "refresh_token":
                    var old = Blank(F("refresh_token")) ? null : c.S.Tokens.FirstOrDefault(t => t.Refresh == F("refresh_token"));
                    u = c.S.U(old?.UserID);
                    if (old == null || u == null || !u.IsActive) return Refuse("invalid_grant", "The refresh token is no longer valid.");
                    c.S.Tokens.Remove(old);
                    break;
                default:
                    return Refuse("unsupported_grant_type", "The grant type is not supported.");
            }
            var t2 = new Token { Access = NewToken(), Refresh = NewToken(), UserID = u.Id, Expires = DateTime.UtcNow.AddSeconds(TokenLifetime) };
            c.S.Tokens.Add(t2);
            return new TokenResponseModel { AccessToken = t2.Access, TokenType = "Bearer", ExpiresIn = TokenLifetime, RefreshToken = t2.Refresh };
        }
    }
}
