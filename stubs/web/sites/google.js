// Stand-in for Google search. On /search, tbm=isch asks for the image search of a person, answered
// with the photos the data file gives that person ("google.images": {name: [file names]}), a click
// on a result showing in the page the link to the full image; any other query shows the rating panel
// of the data file's movie whose name the query carries ("google.ratings": {name: [{site, note,
// url, list}]}, an entry with list: true in the older list layout), and no panel when there is none.
"use strict";
const { escape, page } = require("../html");

function images(url, { data, self }) {
  const name = url.searchParams.get("q") || "";
  const photos = (data.google.images || {})[name] || [];
  const results = photos.map((photo) =>
    `<div class="rg_bx"><a class="rg_l" href="#" data-image="${self}/images/${escape(photo)}" onclick="preview(this); return false;">`
    + `<img src="${self}/images/${escape(photo.replace(/-\d+x\d+\.png$/, ""))}-90x120.png" width="90" height="120"></a></div>`);
  return {
    body: page(`${name} - Recherche Google`, `<div id="search"><div id="rg">${results.join("")}</div><div id="irc_cc"></div></div>
<script>function preview(result) {
  document.getElementById("irc_cc").innerHTML = '<a class="irc_fsl" href="' + result.dataset.image + '"><span>Afficher l&#39;image</span></a>';
}</script>`),
  };
}

function ratings(url, { data }) {
  const query = (url.searchParams.get("q") || "").toLowerCase();
  const names = Object.keys(data.google.ratings || {}).filter((name) => query.includes(name.toLowerCase()));
  const name = names.sort((a, b) => b.length - a.length)[0];
  const links = (name ? data.google.ratings[name] : []).map((rating) => {
    const link = `href="${escape(rating.url)}"><span class="IZACzd">${escape(rating.note)}</span><span class="wDgjf">${escape(rating.site)}</span></a>`;
    return rating.list ? `<div class="_VIf _UIf _EJf"><a ${link}</div>` : `<a class="NY3LVe kno-fb-ctx" ${link}`;
  });
  return { body: page(`${query} - Recherche Google`, `<div id="rhs"><div class="kp-wholepage">${links.join("")}</div></div>`) };
}

function handle(url, context) {
  if (url.pathname !== "/search") return null;
  return url.searchParams.get("tbm") === "isch" ? images(url, context) : ratings(url, context);
}

module.exports = { hosts: ["www.google.fr", "www.google.com"], handle };
