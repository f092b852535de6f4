// Stand-in for Google search. On /search, tbm=isch asks for the image search of a person, answered
// with the photos the data file gives that person ("google.images": {name: [file names]}), each
// result opening a preview with the link to the full image; any other query shows the rating panel
// of the data file's movie whose name the query carries ("google.ratings": {name: [{site, note,
// url}]}), and no panel when there is none.
"use strict";
const { escape, page } = require("../html");

function images(url, { data, self }) {
  const name = url.searchParams.get("q") || "";
  const photos = (data.google.images || {})[name] || [];
  const results = photos.map((photo) => {
    const preview = `/imgres?q=${encodeURIComponent(name)}&imgurl=${encodeURIComponent(`${self}/images/${photo}`)}`;
    return `<div class="rg_bx"><a class="rg_l" href="${escape(preview)}"><img src="${self}/images/${escape(photo.replace(/-\d+x\d+\.png$/, ""))}-90x120.png" width="90" height="120"></a></div>`;
  });
  return { body: page(`${name} - Recherche Google`, `<div id="search"><div id="rg">${results.join("")}</div></div>`) };
}

function preview(url) {
  const image = url.searchParams.get("imgurl");
  return {
    body: page("Google Images", `<div id="irc_cc"><img src="${escape(image)}" width="120">
<a class="irc_fsl" href="${escape(image)}"><span>Afficher l'image</span></a></div>`),
  };
}

function ratings(url, { data }) {
  const query = (url.searchParams.get("q") || "").toLowerCase();
  const names = Object.keys(data.google.ratings || {}).filter((name) => query.includes(name.toLowerCase()));
  const name = names.sort((a, b) => b.length - a.length)[0];
  const links = (name ? data.google.ratings[name] : []).map((rating) =>
    `<a class="NY3LVe kno-fb-ctx" href="${escape(rating.url)}"><span class="IZACzd">${escape(rating.note)}</span><span class="wDgjf">${escape(rating.site)}</span></a>`);
  return { body: page(`${query} - Recherche Google`, `<div id="rhs"><div class="kp-wholepage">${links.join("")}</div></div>`) };
}

function handle(url, context) {
  if (url.pathname === "/imgres") return preview(url);
  if (url.pathname !== "/search") return null;
  return url.searchParams.get("tbm") === "isch" ? images(url, context) : ratings(url, context);
}

module.exports = { hosts: ["www.google.fr", "www.google.com"], handle };
