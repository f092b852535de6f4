// Stand-in for the Facebook Graph API: GET /<version>/<id>?fields=...&access_token=... answers the
// profile of the data file ("facebook": {token, profiles: {id: {first_name, last_name,
// profile_pic, link}}}) with the fields asked for, and a Graph API error for a wrong token or an
// unknown id.
"use strict";

function error(message, type, code) {
  return { status: 400, type: "application/json", body: JSON.stringify({ error: { message, type, code } }) };
}

function handle(url, { data }) {
  const id = url.pathname.split("/").filter(Boolean)[1];
  if (!id) return null;
  if (url.searchParams.get("access_token") !== data.facebook.token) return error("Invalid OAuth access token.", "OAuthException", 190);
  const profile = data.facebook.profiles[id];
  if (!profile) return error(`Unsupported get request. Object with ID '${id}' does not exist.`, "GraphMethodException", 100);
  const fields = (url.searchParams.get("fields") || "").split(",").filter((field) => field in profile);
  const answer = Object.fromEntries([["id", id], ...fields.map((field) => [field, profile[field]])]);
  return { type: "application/json", body: JSON.stringify(answer) };
}

module.exports = { hosts: ["graph.facebook.com"], handle };
