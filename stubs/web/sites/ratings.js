// Stand-in for the rating sites that give a vote count only (AlloCiné, SensCritique, Rotten
// Tomatoes, L'Internaute, Cap Cinéma, Comme au cinéma, Télérama): the page of the data file's
// address ("pages": {url: {votes}}), the count written as each site writes it.
"use strict";
const { escape, page } = require("../html");

const sites = {
  "www.allocine.fr": (votes) => `<div class="rating-item"><span itemprop="ratingCount">${votes}</span> notes</div>`,
  "www.senscritique.com": (votes) => `<div class="pvi-stats"><b class="pvi-stats-number d-link-reverse">${votes}</b> notes</div>`,
  "www.rottentomatoes.com": (votes) =>
    `<div id="scoreStats"><div class="superPageFontColor"><span class="subtle">Reviews Counted: </span><span>${votes}</span></div></div>`,
  "www.linternaute.com": (votes) => `<div class="cine_movie__rating"><span>Internautes</span><span>7,6/10</span><span>(${votes} votes)</span></div>`,
  "www.capcine.fr": (votes) => `<div class="note"><span class="nbvote fn">${votes} votes</span></div>`,
  "www.commeaucinema.com": (votes) => `<div class="rSnippet"><meta itemprop="reviewCount" content="${votes}"><span>Avis</span></div>`,
  "www.telerama.fr": (votes) => `<div class="notation"><span class="notation-nb-notes">${votes} notes</span></div>`,
};

function handle(url, { data }) {
  const film = (data.pages || {})[`${url.origin}${url.pathname}`];
  return film ? { body: page(url.host, sites[url.host](escape(film.votes))) } : null;
}

module.exports = { hosts: Object.keys(sites), handle };
