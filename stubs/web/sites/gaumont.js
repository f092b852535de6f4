// Stand-in for cinemasgaumontpathe.com, from the data file's "gaumont": {departments: {code: city},
// films: [{slug, name, seances: [{cinema, day (days from today), format, time, flow, seats}]}]}.
// Like the site, the home page shows the region prompt (localisation-mini, "cinémas en France")
// until a department is chosen, then the films. A film page lists its dates, formats, cinemas and
// times; each time leads to the booking of its flow: "standard" (connection form, then in the same
// page the number of seats, then the seat list) or "app" (the cgp-front-app seat map of svg images). A seat map is a list of rows,
// one letter a seat: c classic, C classic taken, d duo, D duo taken, h handicapped, . no seat.
"use strict";
const { escape, page } = require("../html");

const site = "http://www.cinemasgaumontpathe.com";
const style = "<style>ul{list-style:none;margin:0;padding:0} li li{display:inline-block;width:18px;height:18px;margin:1px;background:#8c8}"
  + " li li.locked{background:#c66} li li[rel$=_duo]{background:#88c} li li:not(.enabled){background:#fff}</style>";
const appImages = { c: "classic", C: "classic-allocated", d: "duo", D: "duo-allocated", h: "handicapped", ".": "empty" };
const colours = { classic: "#8c8", "classic-allocated": "#c66", duo: "#88c", "duo-allocated": "#a44", handicapped: "#48c", empty: "#fff" };

const dateOf = (day) => new Date(Date.parse(new Date().toISOString().slice(0, 10)) + day * 86400000).toISOString().slice(0, 10);
// The seances of a date and a format stand in one block of a cinema, as the film page's ids name it.
const blockOf = (seance) => `${dateOf(seance.day)}_${seance.format.replace(/ /g, "")}`;

function home(request, gaumont) {
  const department = (/(?:^|;\s*)departement=(\w+)/.exec(request.headers.cookie || "") || [])[1];
  if (!department) {
    const departments = Object.entries(gaumont.departments).map(([code, city]) =>
      `<li><a href="${site}/choix-departement/${code}"><span>${escape(code)}</span> ${escape(city)}</a></li>`);
    return page("Gaumont Pathé", `<div id="back-header"></div>
<div class="localisation-mini"><h6 id="localisation-titre">Tous nos cinémas en France</h6></div>
<div id="localisation"><div class="departements"><ul>${departments.join("")}</ul></div></div>`);
  }
  const films = gaumont.films.map((film) => `<li><a href="${site}/films/${film.slug}">${escape(film.name)}</a></li>`);
  return page("Gaumont Pathé", `<div id="back-header"></div>
<div class="localisation-mini"><h6 id="localisation-titre">Vos cinémas : ${escape(gaumont.departments[department])}</h6></div>
<div id="viewAllFilms"><div class="left"><ul class="newFilmList"></ul></div><div class="right"><ul class="showingFilmList">${films.join("")}</ul></div></div>`);
}

function filmPage(film) {
  const distinct = (values) => [...new Set(values)];
  const dates = distinct(film.seances.map((seance) => dateOf(seance.day)))
    .map((date) => `<option class="date-${date}" value="${date}">${date}</option>`);
  const formats = distinct(film.seances.map((seance) => seance.format)).map((format) => `<option>${escape(format)}</option>`);
  const cinemas = distinct(film.seances.map((seance) => seance.cinema)).map((cinema) => {
    const blocks = distinct(film.seances.filter((seance) => seance.cinema === cinema).map(blockOf))
      .map((block) => {
        const times = film.seances.map((seance, index) => ({ seance, index }))
          .filter(({ seance }) => seance.cinema === cinema && blockOf(seance) === block)
          .map(({ seance, index }) => `<li><a class="bulle-horaire" href="${site}${seance.flow === "app" ? "/app" : ""}/reservation/${film.slug}/${index}">${escape(seance.time)}</a></li>`);
        return `<li id="sceance-reserver_${escape(block)}"><ul>${times.join("")}</ul></li>`;
      });
    return `<li><ul class="cinema"><li class="sceance-cin">${escape(cinema)}</li><li><ul>${blocks.join("")}</ul></li></ul></li>`;
  });
  return page(film.name, `<div class="film"><div class="top_gauche"><h1>${escape(film.name)}</h1></div></div>
<div class="tt-rubrique-foot-film"><div class="form-fiche-film"><select id="select_dates">${dates.join("")}</select></div>
<div id="projections"><select id="select_projections">${formats.join("")}</select></div></div>
<ul class="sceance-horaire">${cinemas.join("")}</ul>`);
}

function standardBooking(film, index, step, seance) {
  if (step === "") {
    return page("Réservation", `<div class="resa"><div id="bandeau" class="bandeau_resa">${escape(film.name)} - ${escape(seance.time)}</div></div>
<form id="reservationFirst" onsubmit="return false;">
<div class="connexionPart"><input type="email" id="email" name="email"></div>
<div class="suiteConnexion" style="display:none"><input type="submit" name="sansConnexion" value="Continuer sans compte" onclick="seatNumber(); return false;"></div></form>
<div id="places" class="blockForm" style="display:none"><select id="nbPlace"><option value="1">1 place</option><option value="2">2 places</option></select>
<button rel="pageChoixPlace" onclick="location.href='/reservation/${film.slug}/${index}/plan'">Choisir mes places</button></div>
<script>function seatNumber() {
  document.getElementById("bandeau").className = "bandeau_resa etape";
  document.getElementById("reservationFirst").style.display = "none";
  document.getElementById("places").style.display = "block";
}</script>`);
  }
  const rows = seance.seats.map((row, rowIndex) => {
    const seats = [...row].map((seat, seatIndex) => {
      const name = `${String.fromCharCode(65 + rowIndex)}${seatIndex + 1}${"dD".includes(seat) ? "_duo" : ""}`;
      const classes = seat === "." ? "" : `enabled${"CD".includes(seat) ? " locked" : ""}`;
      return `<li class="${classes}" rel="${name}"></li>`;
    });
    return `<li><ul>${seats.join("")}</ul></li>`;
  });
  return page("Plan de salle", `${style}<div class="blockGeneralPlacement"><div id="programmationSeatingMapBig" style="display:inline-block">
<ul class="programmationSeatingList programmationMapList ">${rows.join("")}</ul></div></div>`);
}

function appBooking(seance) {
  const rows = seance.seats.map((row) =>
    `<tr>${[...row].map((seat) => `<td><img src="/assets/seats/app/${appImages[seat]}.svg" width="18" height="18"></td>`).join("")}</tr>`);
  return page("Réservation", `${style}<cgp-front-app><booking-seating-map-component><div class="plan-container">
<div class="fix-zone"><table>${rows.join("")}</table></div></div></booking-seating-map-component></cgp-front-app>`);
}

function handle(url, { data }, request) {
  const gaumont = data.gaumont;
  const svg = url.pathname.match(/^\/assets\/seats\/app\/([\w-]+)\.svg$/);
  if (svg && colours[svg[1]]) {
    return { type: "image/svg+xml", body: `<svg xmlns="http://www.w3.org/2000/svg" width="18" height="18"><rect width="18" height="18" fill="${colours[svg[1]]}"/></svg>` };
  }
  if (url.pathname === "/") return { body: home(request, gaumont) };
  const department = url.pathname.match(/^\/choix-departement\/(\w+)$/);
  if (department) {
    return { status: 302, headers: { Location: `${site}/`, "Set-Cookie": `departement=${department[1]}; Path=/` }, body: "" };
  }
  const filmMatch = url.pathname.match(/^\/films\/([\w-]+)$/);
  const film = filmMatch && gaumont.films.find((candidate) => candidate.slug === filmMatch[1]);
  if (film) return { body: filmPage(film) };
  const booking = url.pathname.match(/^(\/app)?\/reservation\/([\w-]+)\/(\d+)(\/plan)?$/);
  const bookedFilm = booking && gaumont.films.find((candidate) => candidate.slug === booking[2]);
  const seance = bookedFilm && bookedFilm.seances[Number(booking[3])];
  if (!seance) return null;
  return { body: booking[1] ? appBooking(seance) : standardBooking(bookedFilm, booking[3], booking[4] || "", seance) };
}

module.exports = { hosts: ["www.cinemasgaumontpathe.com"], handle };
